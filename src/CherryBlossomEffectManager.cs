/*
 * Switches every leaf tween to play once so looping ends, and hides each leaf when its tween
 * finishes.
 */
using UnityEngine;

public class CherryBlossomEffectManager : MonoBehaviour {

	public UITweener[] leavesTweener;

	public void DoLeavesTweenStop()
	{
		for (int i = 0; i < leavesTweener.Length; i++) {
			leavesTweener [i].style = UITweener.Style.Once;
		}
	}

	public void OnFinish(GameObject _curLeafObj)
	{
		_curLeafObj.SetActive (false);
	}
}
