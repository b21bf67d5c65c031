/*
 * Builds the chapter list for the album chosen in UIdata.curAlbumType. OnEnable shows the top bar,
 * turns the deco slider on and sets the localized album title. InitChapterPage reads the chapter
 * table, keeps only rows whose AlbumType matches the current album, and clones one
 * AlbumChapterUnit per match under unitRoot. Each clone gets its position, the current deco
 * percentage and the shared scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlbumChapterSelectController : RLayerController
{
	/// <summary>
	/// Filled with the numeric value of the current album type, so album type 2 reads
	/// ALBUM_PAGE_NAME_2.
	/// </summary>
	private const string TITLE_KEY_HEAD = "ALBUM_PAGE_NAME_{0}";
	private const string OTHER_ALBUM_NAME = "book_p13_{0}";

	private List<AlbumChapterInfo> chapterInfoList = new List<AlbumChapterInfo>();
	public AlbumChapterUnit chapterUnit;
	public GameObject unitRoot;

	public UIScrollView scrollView;		//  <--- 중요: 스크롤뷰를 이렇게 별도로 관리하셔야 드래그가 안 끊겨요

	public UILabel albumTitle;

	public DecoSlider decoSlider;

	private void OnEnable()
	{
		Singleton<GameBase>.Instance.topBarManager.SetTopBarGroup (true, false);
		AlbumSceneManager.Instance.SetSliderActive (true);

		// 타이틀 로컬라이징 적용
		albumTitle.text = Localization.Get (string.Format (TITLE_KEY_HEAD, (int)Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType));
	}

	public void InitChapterPage()
	{
		LoadChapterInfoData ();
	}

	private void LoadChapterInfoData()
	{
		chapterInfoList = XmlParser.Read<AlbumChapterInfo> (
			string.Format ("Datas/{0}/AlbumChapterInfoData", Global_Base.GetLanguageFileString_B()), false, false, false
		);

		// Counts only matching rows, so the second row of this album gets index 1 even when rows
		// of other albums sit between them.
		int chapterIndex = 0;

		Debug.Log ("============decoSlider.GetCurDecoPercent() : " + AlbumSceneManager.Instance.decoSlider.GetCurDecoPercent ());

		// 어떤 앨범인지에 따라서 어떤 챕터인지 체크
		for(int i = 0; i < chapterInfoList.Count; i++)
		{
			if (!string.Equals (chapterInfoList [i].AlbumType, Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType.ToString ()))
				continue;

			AlbumChapterUnit _chapterUnit = Instantiate(chapterUnit);
			_chapterUnit.transform.parent = this.unitRoot.transform;
			_chapterUnit.transform.localPosition = Vector3.zero;
			_chapterUnit.transform.localScale = Vector3.one;

			_chapterUnit.SetChapterInfo (chapterInfoList [i], chapterIndex, AlbumSceneManager.Instance.decoSlider.GetCurDecoPercent (),
				scrollView);

			chapterIndex++;
		}
	}
}
