/*
 * Drives one story button on the story page. SetBtn stores the chapter, character and lock state
 * and styles the button; a default story is drawn unlocked with no lock icon. Pressing a default
 * story opens it directly. Otherwise the player needs an album key: with none an alert appears,
 * and with one or more a confirm popup asks first. On confirm, OnBuyAlbumStoryOK saves the
 * purchase, spends one key and moves on to the story page.
 */
using UnityEngine;
using System.Collections;

public class AlbumStoryUnits : MonoBehaviour
{
	private enum eBtnType
	{
		Lock,
		Unlock,
		Undefine
	}

	private const string LOCK_BTN_SPRITE = "tap_p13_1lock";	// tap_p13_1lock
	private const string UNLOCK_BTN_SPRITE = "tap_p13_1off";	// tap_p13_1off

	/// <summary>
	/// Index 0 is the locked name colour and index 1 the unlocked one.
	/// </summary>
	public Color[] btnColor;

	public GameObject lockObject;
	public UISprite btnSprite;
	public UILabel nameLabel;

	private bool m_IsLock = true;

	private string m_CharacterName = string.Empty;
	private int m_CurChapterPage;
	private CommonDefine.eCharacterType m_CharType;
	private bool m_IsDefaultStory = false;

	public void SetBtn(bool _isBuy, int _curChapter, CommonDefine.eCharacterType _charType, bool _isDefaultStory)
	{
		m_CurChapterPage = _curChapter;
		m_CharType = _charType;
		m_IsDefaultStory = _isDefaultStory;
		// Default stories arrive with _isBuy false, so m_IsLock stays true for them and only the
		// visuals treat them as open.
		m_IsLock = !_isBuy;
		btnSprite.spriteName = (m_IsLock && !_isDefaultStory) ? LOCK_BTN_SPRITE : UNLOCK_BTN_SPRITE;
		nameLabel.color = (m_IsLock && !_isDefaultStory) ? btnColor [0] : btnColor [1];
		lockObject.SetActive (!_isDefaultStory);

		m_CharacterName = Localization.Get(string.Format("BOY_NAME_{0}", (int)_charType));

		nameLabel.text = this.m_CharacterName;
	}

	public void OnGoStoryBtn()
	{
		// The key count is held as a string and converted here.
		int curKeyCnt = System.Convert.ToInt32(Singleton<GameBase>.Instance.goodsManager.canOpenKeyValue);

		if(!this.m_IsDefaultStory)
		{
			if(curKeyCnt <= 0)
			{
				Singleton<GameBase>.Instance.popupManager.CreateCommonPopup                (this.gameObject,
				                                                                                string.Empty, 
				                                                                                string.Empty, 
				                                                                                Localization.Get("COMMON_ALERT"),
				                                                                                Localization.Get("KEY_ALERT"),
				                                                                                Localization.Get("COMMON_OK"),
				                                                                                string.Empty,
				                                                                                false,
				                                                                                false);
				return;
			}
			else
			{
				// The message always shows a price of 1, matching the single key taken in
				// OnBuyAlbumStoryOK.
				string buyAlbumStoryString = string.Format(Localization.Get("BUY_ALBUM_STORY_ALERT"), 1, this.m_CharacterName);
				Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject, 
				                                                                "OnBuyAlbumStoryOK", 
				                                                                string.Empty, 
				                                                                Localization.Get("COMMON_ALERT"), 
				                                                                buyAlbumStoryString,
				                                                                Localization.Get("COMMON_OK"), 
				                                                                Localization.Get("COMMON_CANCEL"),
				                                                                false,
				                                                                true);
			}
		}
		else
		{
			AlbumSceneManager.Instance.GoStoryPage(this.m_CurChapterPage, this.m_CharType);
		}
	}

	/// <summary>
	/// Called by name from the confirm popup, which receives this GameObject and the method name.
	/// </summary>
	private void OnBuyAlbumStoryOK()
	{
		string _storagKey = string.Format("ISBuyAlbumStory_{0}_{1}_{2}", Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType, this.m_CurChapterPage, this.m_CharType);
		Singleton<GameBase>.Instance.dataManager.SaveCurData(_storagKey, "true");

		int curKeyCnt = System.Convert.ToInt32(Singleton<GameBase>.Instance.goodsManager.canOpenKeyValue);
		// For example, a stored value of "3" becomes "2".
		Singleton<GameBase>.Instance.goodsManager.canOpenKeyValue = (curKeyCnt - 1).ToString();

		Singleton<GameBase>.Instance.dataManager.storyData.closeAlbumStoryCount = -1;

		// When the button was locked, the open-puzzle event lets the matching puzzle piece play
		// its hide tween and ESC is blocked, then the story page opens after 1.5 seconds.
		// Otherwise the page opens at once.
		if(m_IsLock)
		{
			Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
			EventManager.EVENT_OPEN_PUZZLE (this.m_CharType);
			StartCoroutine(ShowStoryOpenEffect());
		}
		else
		{
			AlbumSceneManager.Instance.GoStoryPage(this.m_CurChapterPage, this.m_CharType);
		}
	}

	private IEnumerator ShowStoryOpenEffect()
	{
		yield return new WaitForSeconds (1.5f);
		AlbumSceneManager.Instance.GoStoryPage (this.m_CurChapterPage, this.m_CharType);
	}

}
