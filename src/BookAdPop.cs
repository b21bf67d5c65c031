/*
 * Shows a dismissible promo popup with a "don't show today" toggle saved through the data manager.
 * On open, the checkbox is loaded from the saved flag and the icon ad is hidden. On close, the
 * icon ad is shown again. CheckMenuallyConditionCheck decides whether the popup may appear from
 * that flag and the day limit kept by the time check manager, and OnDontShowTodayCheck writes
 * both.
 */
using UnityEngine;
using static CommonDefine;

public class BookAdPop : RPopupController {

	public string linkURL = string.Empty;

	private string BOOK_SHOW_DAY = "bookHideDay";
	private string IS_SHOW_BOOK = "isShowBook";

	public UIToggle 		checkBox;

	public override void OnOpenPopup()
	{
		base.OnOpenPopup();
		SetCheckBox();
		Singleton<GameBase>.Instance.SDKManager.iconAdView (false);
	}

	public override void OnClosePopup()
	{
		base.OnClosePopup();
		Singleton<GameBase>.Instance.SDKManager.iconAdView (true);
	}

	private void SetCheckBox()
    {
        // The flag is saved as bool.ToString text ("True" or "False"), which bool.Parse reads
        // back. With nothing saved, the default "False" leaves the box unchecked.
        checkBox.value = bool.Parse(Singleton<GameBase>.Instance.dataManager.GetData(IS_SHOW_BOOK, false.ToString()));
    }

	public void GoNetwork()
	{
		Application.OpenURL("https://ref.ad-brix.com/v1/referrallink?ak=YOUR_APP_KEY&ck=YOUR_CAMPAIGN_KEY");
	}

    public void CheckShowAD(bool _isCheck)
    {
        OnDontShowTodayCheck(_isCheck);
    }
    
    public override bool CheckMenuallyConditionCheck()
    {
        base.CheckMenuallyConditionCheck();

        // The base return value is not used, so the popup is allowed exactly when IsDontShowPop is
        // false.
        if (IsDontShowPop()) return false;

        return true;
    }

    private bool IsDontShowPop()
    {
        // When the plugin reports it is not in use, the popup is suppressed before any saved flag
        // is read.
        if (!SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.isUseBecomeAd()) { return true; }

        string curDontShowCheck = Singleton<GameBase>.Instance.dataManager.GetData(IS_SHOW_BOOK, string.Empty);

        if (string.IsNullOrEmpty(curDontShowCheck)) { return false; }

        bool isDontShowToday = bool.Parse(curDontShowCheck);

        if (isDontShowToday)
        {
            bool isPast = Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDay(BOOK_SHOW_DAY);
            if (isPast)
            {
                // Once the day limit has passed, the flag is reset to false, so later checks show
                // the popup without looking at the timer.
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
        Singleton<GameBase>.Instance.dataManager.SaveCurData(IS_SHOW_BOOK, _isCheck.ToString());

        if (_isCheck)
        {            
            // Only a checked box starts a new day limit. Unchecking stores false and leaves the
            // old timestamp, which IsDontShowPop ignores while the flag is false.
            Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay(BOOK_SHOW_DAY, TimeCheckManager.eTimerType.Day);
        }
    }
}
