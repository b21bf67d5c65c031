/*
 * Popup that lists each album chapter's unlock condition. On Start it reads the chapter list for
 * the current language and clones the condition-unit template once per chapter into the template's
 * parent. It then asks the grid to reposition and lifts the unit panel one above the popup panel
 * so the rows draw on top; OK just closes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DecoInfoPop : RPopupController {

	public DecoInfoConditionUnit conditionUnit;
	public UIGrid conditionUnitGrid;

	public UIPanel infoUnitPanel;
	
	List<AlbumChapterInfo> albumChapterInfoList = new List<AlbumChapterInfo>();

	void Start () {
		InitObject ();
	}

	void InitObject(){
		albumChapterInfoList = XmlParser.Read<AlbumChapterInfo>(string.Format("Datas/{0}/AlbumChapterInfoData", Global_Base.GetLanguageFileString_B()), false, false, false);

		for (int i = 0; i < albumChapterInfoList.Count; i++) {
			// int.Parse throws if a chapter's ChapterNum is not an integer.
			DoCreateConditionUnit (albumChapterInfoList [i], int.Parse(albumChapterInfoList [i].ChapterNum));
		}

		conditionUnitGrid.repositionNow = true;

		infoUnitPanel.depth = popupPanel.depth + 1;
	}

	void DoCreateConditionUnit(AlbumChapterInfo _chapterInfo, int _chapterIndex)
	{
		DecoInfoConditionUnit tempUnit = (DecoInfoConditionUnit)Instantiate( conditionUnit );
		tempUnit.gameObject.SetActive( true );
		tempUnit.transform.parent = conditionUnit.transform.parent;
		tempUnit.transform.localPosition = Vector3.zero;
		tempUnit.transform.localScale = Vector3.one;

		tempUnit.SetConditionUnit (_chapterInfo, _chapterIndex);

	}

	public void OnOkBtn(){
		OnClosePopup ();
	}
}
