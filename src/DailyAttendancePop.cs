/*
 * Daily attendance popup that grants a reward read from language-specific JSON when opened, shows
 * a random boy with a matching message, and can grant the reward again after a rewarded video.
 * Opening calls SetReward, which records a one-day limit under DailyAttendDay, adds the goods and
 * saves to cloud. CheckMenuallyConditionCheck later reads that saved time to decide whether the
 * popup may show again. The video flow subscribes completion and cancel handlers, and each of them
 * unsubscribes both before acting.
 */
using UnityEngine;

public class DailyAttendancePop : RPopupController
{
    private const string BOY_MENT = "DAILY_ATTENDANCE_MENT_{0}";
    private const string REWARD_NAME = "GOODS_NAME_{0}";

    private const string REWARD_CHECK_KEY = "DailyAttendDay";

    public UILabel rewardLabel;
    public UILabel boyMentLabel;
    public GameObject characterRoot;

    public UIPanel characterPanel;

    //ADs Action
    private System.Action EventVideoComplete;
    private System.Action EventVideoCancel;

	public override void OnOpenPopup ()
	{
		base.OnOpenPopup ();

        SetReward();
		SetBoy();
	}

    public override void SetPanelDepth(int _depth)
    {
        base.SetPanelDepth(_depth);

        // Keeps the character panel one depth above the popup, e.g. popup depth 10 gives 11, so
        // the boy draws over the popup background.
        this.characterPanel.depth = _depth + 1;
    }

    private void SetReward()
    {
        // Stamping the limit before granting means the next open check is measured from this
        // grant.
        Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay(REWARD_CHECK_KEY, TimeCheckManager.eTimerType.Day, 1);

        MelviRia.JSONObject buyDia = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/DailyRewardData", Global_Base.GetLanguageFileString_B()));

        // ToString on a JSON string value keeps its quotes, so they are trimmed before the value
        // is used as a key or amount.
        string rewardKey = buyDia["PrizeType"].ToString().Trim(new char[] {'"'});
        string getValue = buyDia["Value"].ToString().Trim(new char[] {'"'});

        string desckey = Localization.Get(string.Format(REWARD_NAME, rewardKey));

        // PrizeType must match an eGoodsType member name exactly, or Enum.Parse throws before any
        // goods are added.
        CommonDefine.eGoodsType type = (CommonDefine.eGoodsType)System.Enum.Parse(typeof(CommonDefine.eGoodsType), rewardKey);

        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(type, getValue);

        //UI
        this.rewardLabel.text = string.Format(Localization.Get("DAILY_ATTENDANCE_REWARD"), desckey, getValue);

        Singleton<GameBase>.Instance.dataManager.SaveCloud();
    }

    private void SetBoy()
    {
        // Unity's integer Random.Range excludes the maximum, so this yields 0 to 5 and only the
        // first six character types can be picked.
        CommonDefine.eCharacterType ranType = (CommonDefine.eCharacterType)Random.Range(0,6);

        // Message key uses the enum name, i.e. DAILY_ATTENDANCE_MENT_ followed by the type name.
        this.boyMentLabel.text = Localization.Get(string.Format(BOY_MENT, ranType));

        BoyObjectUnit boy = (BoyObjectUnit)Instantiate(Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(ranType));
        boy.transform.parent = this.characterRoot.transform;
        boy.transform.localPosition = Vector3.zero;
        // Scale is set after parenting so the instance keeps unit size under characterRoot.
        boy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        boy.SetPose(CommonDefine.eBoyPoseType.Pose_WholeBody, false);
        boy.SetEmotion(0);
    }

    public override bool CheckMenuallyConditionCheck()
    {
        base.CheckMenuallyConditionCheck();

        // Returns true only when the special attendance count is at least 5 and the saved day
        // limit has passed; e.g. a count of 4 returns false regardless of time.
        if(Singleton<GameBase>.Instance.dataManager.UIdata.GetSpecialAttendanceRewardCount() >= 5)
        {
            System.DateTime checkTime = Singleton<GameBase>.Instance.timeCheckManager.GetSaveTime(REWARD_CHECK_KEY);

            int rewardCount = Singleton<GameBase>.Instance.dataManager.UIdata.GetSpecialAttendanceRewardCount();

            bool isTimeCheck = Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDay(checkTime);

            if(isTimeCheck)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Applies the same JSON reward without updating the label, the day limit or the cloud save.
    /// </summary>
    public void DailyReward()
    {
        MelviRia.JSONObject buyDia = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/DailyRewardData", Global_Base.GetLanguageFileString_B()));

        string rewardKey = buyDia["PrizeType"].ToString().Trim(new char[] {'"'});
        string getValue = buyDia["Value"].ToString().Trim(new char[] {'"'});

        SetReward(rewardKey, getValue);
    }

    /// <summary>
    /// 정보에 따른 보상 적용!
    /// </summary>
    private void SetReward(string _rewardType, string _value)
    {
        CommonDefine.eGoodsType type = (CommonDefine.eGoodsType)System.Enum.Parse(typeof(CommonDefine.eGoodsType), _rewardType);

        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(type, _value);
    }

    public void OnShowAD()
    {
        // Removing before adding keeps each handler subscribed once even if the button is pressed
        // repeatedly.
        this.EventVideoComplete -= this.OnVideoComplete;
        this.EventVideoCancel -= this.OnVideoCancel;
        this.EventVideoComplete += this.OnVideoComplete;
        this.EventVideoCancel += this.OnVideoCancel;
        Singleton<GameBase>.Instance.SDKManager.DoShowVideo(this.EventVideoComplete, this.EventVideoCancel);
    }
    
    //PreCache || Cancel
    private void OnVideoCancel()
    {
        //Remove Event
        this.EventVideoComplete -= this.OnVideoComplete;
        this.EventVideoCancel -= this.OnVideoCancel;
    }

    //Complet Watching PreChachedVideo
    private void OnVideoComplete()
    {
        //Remove Event
        this.EventVideoComplete -= this.OnVideoComplete;
        this.EventVideoCancel -= this.OnVideoCancel;
        
        // Grants the reward again, on top of the one given when the popup opened, and restamps the
        // day limit.
        SetReward();
        OnClosePopup();

        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject, string.Empty, string.Empty,
            Localization.Get("COMMON_ALERT"), Localization.Get("AD_ALERT"), Localization.Get("COMMON_OK"), string.Empty, false, false);
    }
}
