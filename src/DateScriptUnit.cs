/*
 * Fills one preview line, replacing the placeholders UserName and FullName with the player's short
 * and full names, and binds its drag input to the shared scroll view so dragging a line scrolls
 * the whole list.
 */
using UnityEngine;

public class DateScriptUnit : MonoBehaviour {
	public UILabel nameLabel;
	public UILabel scriptLabel;

	public UIDragScrollView _dragScrollView;

	public void InitScriptUnit(DatePreviewInfo _previewInfo, UIScrollView _scrollView) {
		nameLabel.text = _previewInfo.Name.Replace("UserName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName()).Replace("FullName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(true));
		scriptLabel.text = _previewInfo.Script.Replace("UserName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName()).Replace("FullName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(true));

		_dragScrollView.scrollView = _scrollView;
	}
}
