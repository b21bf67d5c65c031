/*
 * Shows a paged carousel of goods ads, where each page is one texture, a localized title and a
 * link taken from parallel arrays at the same index. m_CurAdIndex is the only cursor. OnNextAD and
 * OnPrevAD move it with wrap-around, SetGoodsAD redraws the texture, title and page dots from it,
 * and OnGoADPage opens the matching link. The show/hide check and the "don't show today" toggle
 * use the same saved-flag and day-limit scheme as the book popup, under this popup's own flag key.
 */
using UnityEngine;
using System.Collections;
using static CommonDefine;

public class CharacterGoodsPop : RPopupController {

    //============== AD Banenr ===================
	const string GOODS_SHOW_DAY = "bookHideDay";
	const string IS_SHOW_GOODS = "isShowGoods";
	const string ACTIVE_INDEX_SPRITE = "popup_event3_page1";
	const string DEACTIVE_INDEX_SPRITE = "popup_event3_page2";

    public Texture[] goodsSpriteArr;
    public UISprite[] indexSpriteArr;
    public UITexture curADSprite;
    public string[] adURLArr;
    public string[] adTitleKeyArr;
    public UILabel adTitleLabel;

    public UIToggle checkBox;

    /// <summary>
    /// Not reset when the popup opens, so reopening shows the last page viewed while this component
    /// lives.
    /// </summary>
    private int m_CurAdIndex = 0;

	public override void OnOpenPopup()
	{
		base.OnOpenPopup ();
        SetCheckBox();
        SetGoodsAD();
        // Hiding the icon ad is deferred 0.1 seconds through DoADTimer instead of being done in
        // this call.
        StartCoroutine(DoADTimer());
	}

    IEnumerator DoADTimer()
    {
        yield return new WaitForSeconds(0.1f);
        Singleton<GameBase>.Instance.SDKManager.iconAdView(false);
    }

	public override void OnClosePopup()
	{
        base.OnClosePopup();
        Singleton<GameBase>.Instance.SDKManager.iconAdView(true);
	}

    private void SetCheckBox()
    {
        checkBox.value = bool.Parse(Singleton<GameBase>.Instance.dataManager.GetData(IS_SHOW_GOODS, false.ToString()));
    }
    	
	public void OnNextAD()
    {
        m_CurAdIndex++;

        // Wraps forward: with 3 textures, index 2 becomes 3 and is reset to 0.
        if (m_CurAdIndex >= goodsSpriteArr.Length)
        {
            m_CurAdIndex = 0;
        }

        SetGoodsAD();
    }

    public void OnPrevAD()
    {
        m_CurAdIndex--;

        if (m_CurAdIndex < 0)
        {
            // Wraps backward: with 3 textures, index 0 becomes -1 and is set to 2.
            m_CurAdIndex = goodsSpriteArr.Length - 1;
        }

        SetGoodsAD();
    }

    private void SetGoodsAD()
    {
        // adTitleKeyArr and adURLArr share this cursor, which is bounded only by
        // goodsSpriteArr.Length, so each needs at least that many entries.
        curADSprite.mainTexture = goodsSpriteArr[m_CurAdIndex];
        adTitleLabel.text = Localization.Get(adTitleKeyArr[m_CurAdIndex]);

        SetIndexSprite();
    }

    private void SetIndexSprite()
    {
        // Exactly one dot gets the active sprite. If there are fewer dots than textures, pages
        // past the last dot leave every dot inactive.
        for (int i = 0; i < indexSpriteArr.Length; i++)
        {
            if (m_CurAdIndex.Equals(i))
            {
                indexSpriteArr[i].spriteName = ACTIVE_INDEX_SPRITE;
            }
            else
            {
                indexSpriteArr[i].spriteName = DEACTIVE_INDEX_SPRITE;
            }
        }
    }

	public void OnGoADPage()
    {
        Application.OpenURL(adURLArr[m_CurAdIndex]);
    }
    
    public override bool CheckMenuallyConditionCheck()
    {
        base.CheckMenuallyConditionCheck();

        if (IsDontShowPop()) return false;

        return true;
    }

    private bool IsDontShowPop()
    {
        // The popup is suppressed outright when the plugin is not in use. Otherwise an unset flag
        // shows it, and a true flag hides it until the day limit passes, after which the flag is
        // cleared to false.
        if (!SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.isUseBecomeAd()) { return true; }

        string curDontShowCheck = Singleton<GameBase>.Instance.dataManager.GetData(IS_SHOW_GOODS, string.Empty);

        if (string.IsNullOrEmpty(curDontShowCheck)) { return false; }

        bool isDontShowToday = bool.Parse(curDontShowCheck);

        if (isDontShowToday)
        {
            bool isPast = Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDay(GOODS_SHOW_DAY);
            if (isPast)
            {
                OnDontShowTodayCheck(false);
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    public void OnDontShowTodayCheck(bool _isCheck)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(IS_SHOW_GOODS, _isCheck.ToString());

        if (_isCheck)
        {
            // Only a checked box records a new day limit.
            Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay(GOODS_SHOW_DAY, TimeCheckManager.eTimerType.Day);
        }
    }
}
