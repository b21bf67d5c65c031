/*
 * Alert popup that announces one newly opened album chapter. A caller instantiates it and runs
 * InitObj as a coroutine, which fills the text, picks the bottom button and sets the AlbumKey
 * goods value. It then yields each frame until the popup closes, so the caller waits for the
 * player. The go-to-album button records the album type and switches to the album scene.
 */
using UnityEngine;
using System.Collections;

public class NextAlbumOpenAlertPop : RPopupController {

	[HideInInspector]
	public AlbumChapterInfo chapterInfo;
	[HideInInspector]
	public bool isLastOpenPop;
	[HideInInspector]
	public int chapterNum;

	public GameObject[] bottomBtnArr;
	public UILabel descLabel;
	
	public string callMessage;
	bool isClose = false;

	CommonDefine.eAlbumType m_CurAlbumType;
	enum eBtnType{
		OK,
		GoAlbum,
		Undefine
	}

	public override void OnOpenPopup(){
		base.OnOpenPopup();
	}

	public IEnumerator InitObj(bool _isLastOpenPop, AlbumChapterInfo _chapterInfo, int _chapterNum)
	{
		isLastOpenPop = _isLastOpenPop;
		chapterInfo = _chapterInfo;
		chapterNum = _chapterNum;

		SetObject();

        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue (CommonDefine.eGoodsType.AlbumKey, "1");


        while (isClose == false)
		{
			yield return null;
		}
	}

	void SetObject()
	{
		string title = Localization.Get(string.Format ("{0}_HEAD", chapterInfo.AlbumType));
		// Enum.Parse throws if AlbumType is not an eAlbumType name.
		m_CurAlbumType = (CommonDefine.eAlbumType)System.Enum.Parse (typeof(CommonDefine.eAlbumType), chapterInfo.AlbumType);
		descLabel.text = string.Format (Localization.Get ("ALBUM_OPEN_LAERT_DESC"), title, chapterInfo.ChapterNum);

		CheckBottomBtnType ();
	}

	void CheckBottomBtnType(){
		// Button indices follow eBtnType: the last popup shows index 1 (GoAlbum), the others index
		// 0 (OK).
		eBtnType type = isLastOpenPop ? eBtnType.GoAlbum : eBtnType.OK;

		SetBtnActive (type);
	}

	void SetBtnActive(eBtnType _visibleBtn)
	{
		for (int i = 0; i < bottomBtnArr.Length; i++) {
			bottomBtnArr [i].SetActive (false);
			if(i.Equals((int)_visibleBtn))
			{
				bottomBtnArr [i].SetActive (true);
			}
		}
	}

	public void OnGoAlbumPageBtn()
	{
		OnClosePopup ();

		Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumInfo = null;
		Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType = m_CurAlbumType;

		Singleton<GameBase>.Instance.sceneManager.OnChangeScene (CommonDefine.eScene.Scene_Album, false);
	}

	public override void OnClosePopup ()
	{
		base.OnClosePopup ();
		// isClose is never reset, so each instance ends one InitObj wait.
		isClose = true;
	}
}
