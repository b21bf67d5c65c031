/*
 * Drives one chapter button. SetChapterInfo fills its labels and image, and it unlocks the chapter
 * when the chapter's DecoRequire is at or below the current deco percentage. OnGoStoryPage hands
 * an unlocked chapter to the album scene manager to open its story page. For a locked chapter it
 * shows a confirm popup instead. That popup's OK callback, OnGoToWaitRoom, clears the remembered
 * album and switches to the Gotya scene with the deco-item tab forced open.
 */
using UnityEngine;

/// <summary>
/// 스토리 해금 버튼
/// </summary>
public class AlbumChapterUnit : MonoBehaviour
{
	private const string CHAPTER_SPRITE_NAME = "btn_p13_{0}_{1}";		// 앨범종류, 현재 챕터
	/// <summary>
	/// These values index UIColor, so that array needs the lock colour at index 0 and the unlock
	/// colour at index 1.
	/// </summary>
	private enum eColorType
	{
		lockTitle,
		unlockTitle,
	}

	public UILabel chapterLabel;
	public UILabel requireDecoLabel;
	public UILabel titleLabel;

	public GameObject lockObj;

	public UI2DSprite chapterSprite;
	public Color[] UIColor;

	private AlbumChapterInfo m_ChapterInfo;
	public UIDragScrollView dragScrollView;
	private int m_CrChapter;

	/// <summary>
	/// SetChapterInfo only clears this flag and never sets it back to true.
	/// </summary>
	private bool m_isLock = true;

	public void SetChapterInfo(AlbumChapterInfo _chapterInfo, int _curChapter, double _curDecoPercent, UIScrollView _scrollView)
	{
		this.m_ChapterInfo = _chapterInfo;
		this.dragScrollView.scrollView = _scrollView;

		// 지금까지 모은 데코 퍼센티지가 필요한 퍼센티지보다 높거나 같다면, 해금!
		if (System.Convert.ToInt32(_chapterInfo.DecoRequire) <= _curDecoPercent)
			m_isLock = false;

		chapterLabel.text = string.Format(Localization.Get("COMMON_CHAPTER"), (_curChapter + 1));
		// Stored one-based to match the displayed chapter number, and passed on to the story page.
		m_CrChapter = _curChapter + 1;
		lockObj.SetActive(m_isLock);
		titleLabel.color = (m_isLock) ? UIColor[(int)eColorType.lockTitle] : UIColor[(int)eColorType.unlockTitle];

		titleLabel.text = _chapterInfo.ChapterTitle;
		requireDecoLabel.text = string.Format(Localization.Get ("DECO_ALERT"), System.Convert.ToInt32(_chapterInfo.DecoRequire));

		// x번째 챕터 정보 갖고 오기
		string _spriteName = string.Format(CHAPTER_SPRITE_NAME, _chapterInfo.AlbumType, _curChapter);
		// The sprite name uses the zero-based index, so the first chapter of an album loads
		// btn_p13_{AlbumType}_0 while its label reads chapter 1.
		Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(chapterSprite, _spriteName, BundleManager.BundleName.album_chapter_image, true);
	}

	public void OnGoStoryPage()
	{
		if(m_isLock)
		{
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup             (this.gameObject, 
			                                                                               "OnGoToWaitRoom", 
			                                                                               string.Empty, 
			                                                                               Localization.Get ("COMMON_ALERT"),
			                                                                               Localization.Get ("DECO_ALERT_POP"),
			                                                                               Localization.Get ("COMMON_OK"), 
			                                                                               Localization.Get ("COMMON_CANCEL"),
			                                                                               false,
			                                                                               false);

		}
		else
		{
			// 여기서 앨범으로 이동시키면서 데이터도 보낸다.
			AlbumSceneManager.Instance.DoChangeToStoryPage (m_ChapterInfo, m_CrChapter);
		}
	}

	public void OnGoToWaitRoom()
	{
		Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumInfo = null;

		Singleton<GameBase>.Instance.dataManager.UIdata.openForceTapType = MyRoomContents.eOpenTapType.OnDecoItem;
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene (CommonDefine.eScene.Scene_Gotya, true);
	}
	
}
