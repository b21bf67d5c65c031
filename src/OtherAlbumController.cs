/*
 * Shows the albums other than the current one and opens the picked one. On enable, each unit hides
 * itself if it is the current album and the grid repositions the rest. Picking a unit clears the
 * remembered chapter, stores its album type and changes to the album scene.
 */
using UnityEngine;

public class OtherAlbumController : MonoBehaviour
{
	public UIGrid albumUnitGrid;

	public OtherAlbumUnit[] albumUnitArr;

	private void OnEnable()
	{
		SetUnit ();
	}

	public void OnGoOtherAlbumBtn(OtherAlbumUnit _albumUnit)
	{
		Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumInfo = null;
		// 신 넘기고 데이터 넘기고
		Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType = _albumUnit.thisAlbumType;

		AudioController.Play ("paper");
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Album, true);
	}

	private void SetUnit()
	{
		for(int i = 0; i < albumUnitArr.Length; i++)
		{
			albumUnitArr [i].SetThisAlbumVisible ();
		}

		albumUnitGrid.repositionNow = true;
	}
}
