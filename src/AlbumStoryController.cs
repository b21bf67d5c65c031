/*
 * Sets up the story-selection page for one chapter. It clears old buttons, records the chapter in
 * UIdata as the previous album, builds the title and loads the chapter illustration. It then shows
 * the puzzle controller for the current album type and creates six story buttons. A button is open
 * when its saved ISBuyAlbumStory key is true, or it counts as a default story when
 * DefaultShowCharacter lists its character. The number of bought stories decides whether the full
 * illustration may be opened.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlbumStoryController : RLayerController
{
	private List<AlbumStoryUnits> albumStoryUnitList = new List<AlbumStoryUnits>();

	public UIGrid storyBtnGrid;
	private const string ALBUM_FILE = "{0}_{1}";

	public AlbumStoryUnits storyBtnUnit;
	public UILabel titleLabel;

	public GameObject btnRoot;

	public AlbumPuzzleController[] puzzleCtrl;

	private int m_curChapterNum;

	public FullIllustController fullIllustObj;
	public UI2DSprite puzzleIllustSprite;

	public UILabel descLabel;
	private bool m_IsAllStoryOpen = false;
	/// <summary>
	/// Counts only stories opened by purchase; default stories are never added here.
	/// </summary>
	private int m_CurOpenStoryValue = 0;

	private CommonDefine.eAlbumType m_AlbumType;

	public void InitStorySelectPage(AlbumChapterInfo _curAlbumInfo, int _chapterNum)
	{
		AlbumSceneManager.Instance.SetSliderActive (false);
		m_CurOpenStoryValue = 0;
		m_IsAllStoryOpen = false;

		InitBtnUnits ();

		Singleton<GameBase>.Instance.topBarManager.SetTopBarGroup (true, false);

		// Parses the AlbumType text into the enum; a name that is not in eAlbumType makes
		// Enum.Parse throw.
		m_AlbumType = (CommonDefine.eAlbumType)(int)System.Enum.Parse(typeof(CommonDefine.eAlbumType), _curAlbumInfo.AlbumType);

		Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumInfo = _curAlbumInfo;
		Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumIndex = _chapterNum;

		System.Text.StringBuilder viewChapterStringBuilder = new System.Text.StringBuilder();
		// The chapter number is shown as passed; AlbumChapterUnit passes it already one-based.
		viewChapterStringBuilder.Append(string.Format(Localization.Get("COMMON_CHAPTER"), _chapterNum));

		viewChapterStringBuilder.Append(" ");

		viewChapterStringBuilder.Append(_curAlbumInfo.ChapterTitle);

		titleLabel.text = viewChapterStringBuilder.ToString();

		this.m_curChapterNum = _chapterNum;

		Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(this.puzzleIllustSprite, string.Format(ALBUM_FILE,_curAlbumInfo.AlbumType, this.m_curChapterNum), BundleManager.BundleName.illust_album, true);

		SetPuzzleUnits ();
		SetStoryBtns ();
	}

	private void InitBtnUnits()
	{
		this.albumStoryUnitList.Clear ();

		// Unity's Destroy is deferred to the end of the frame, so the old children still exist
		// while the new buttons are added.
		foreach(Transform tr in this.btnRoot.transform)
		{
			MonoBehaviour.Destroy(tr.gameObject);
		}
	}

	private void SetPuzzleUnits()
	{
		for(int i = 0; i < puzzleCtrl.Length; i++)
		{
			puzzleCtrl [i].gameObject.SetActive (false);
		}

		// Indexes puzzleCtrl by the album type's numeric value, so the array order must follow
		// eAlbumType.
		puzzleCtrl [(int)Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType].gameObject.SetActive (true);
		puzzleCtrl [(int)Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType].SetPuzzle (this.m_curChapterNum);
	}

	private void SetStoryBtns()
	{
		const int STORY_COUNT = 6;

		// InitBtnUnits empties the list first, so during InitStorySelectPage this guard does not
		// stop the rebuild.
		if(this.albumStoryUnitList.Count >= STORY_COUNT)
			return;

		for(int i = 0; i < STORY_COUNT; i++)
		{
			AlbumStoryUnits _storyUnit = MonoBehaviour.Instantiate(storyBtnUnit);
			_storyUnit.gameObject.SetActive (true);
			_storyUnit.transform.parent = this.btnRoot.transform;
			_storyUnit.transform.localPosition = Vector3.zero;
			_storyUnit.transform.localScale = Vector3.one;

			this.albumStoryUnitList.Add (_storyUnit);

			// The character is the loop index cast to eCharacterType, so characters 0 to 5 map to
			// the six buttons in order.
			string _dataKey = string.Format("ISBuyAlbumStory_{0}_{1}_{2}", Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType, this.m_curChapterNum, (CommonDefine.eCharacterType)i);
			string _getData = Singleton<GameBase>.Instance.dataManager.GetData(_dataKey, "false");

			bool _isStoryOpen = false;
			AlbumChapterInfo curInfo = AlbumSceneManager.Instance.curSelectAlbumInfo;
			bool _isDefaultStory = false;
			// 현재 캐릭터가 특정 챕터의 기본 포함 스토리라면
			if(IsContainShowCharacter(curInfo.DefaultShowCharacter, (CommonDefine.eCharacterType)i))
			{
				_isDefaultStory = true;
			}
			else
			{
				// A default story keeps _isStoryOpen false and is marked through _isDefaultStory
				// instead.
				_isStoryOpen = System.Convert.ToBoolean(_getData);
			}

			if(_isStoryOpen)
			{
				this.m_CurOpenStoryValue++;
			}

			_storyUnit.SetBtn(_isStoryOpen, this.m_curChapterNum, (CommonDefine.eCharacterType)i, _isDefaultStory);
		}

		storyBtnGrid.repositionNow = true;
		CheckAllPuzzleOpen ();
	}

	public bool IsContainShowCharacter(string _showCharInfo, CommonDefine.eCharacterType _charType)
	{
		string[] devided = _showCharInfo.Split(new char[]{','});

		foreach(string str in devided)
		{
			if(str.Equals(_charType.ToString()))
			{
				return true;
			}
		}

		return false;
	}


	public void OnGoGotyaPage()
	{
		// 게오챠로 가자!
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene (CommonDefine.eScene.Scene_Gotya, true);
	}

	public void OnShowFullIllust()
	{
		// Does nothing until CheckAllPuzzleOpen has set the all-open flag.
		if(!this.m_IsAllStoryOpen)
		{
			return;
		}

		this.fullIllustObj.InitObject (this.puzzleIllustSprite, m_AlbumType, m_curChapterNum);
	}

	public void CheckAllPuzzleOpen()
	{
		// Five bought stories are enough. For example, with one default character and the other
		// five bought, the count reaches 5 and the full illustration unlocks.
		if(this.m_CurOpenStoryValue >= 5)
		{
			this.m_IsAllStoryOpen = true;
			descLabel.text = Localization.Get ("ALBUM_DESC_OEPN_ALL");
		}
		else
		{
			descLabel.text = Localization.Get ("ALBUM_PIECE_DESC");
		}
	}


}
