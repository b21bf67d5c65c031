/*
 * Shows a daily-gold offer for 14 days after purchase and gives 5000 gold once per day inside that
 * window. Purchase is checked against both the server purchase list and the local record, and the
 * event object stays hidden if neither has it. When shown, the daily reward is offered if its
 * one-day timer was never saved or has passed. The label counts down the days left from the
 * purchase date. A purchase-start event refreshes the server purchase list and shows the event.
 */
using System;
using SA.Common.Pattern;
using UnityEngine;

public class EverydayGoldEvent : MonoBehaviour {
    public GameObject eventObj;
    public UILabel timerLabel;

    public GameObject goldGetAlertGroup;

    public string inAppID      = "ilzzin2_pk_glo_everygold";
    public string itemKey      = "everyGold";
    public string dailyRewadKey = "everyGold_Daily";
    
    private bool   m_isCanGetReward;

    private void OnEnable() {
        Debug.Log("==============================1");
        this.SetCheckBuyState();

        EventManager.EVENT_EVRY_GOLD_EVENT_START += this.GoldEventStart;
        
    }

    private void OnDisable() {
        EventManager.EVENT_EVRY_GOLD_EVENT_START -= this.GoldEventStart;
        
    }

    private void GoldEventStart() {
        // The purchase list request runs as a coroutine, and DoShowEvent runs right away without
        // waiting for it to finish.
        StartCoroutine(BecomeInappManager.Instance.GetPurchasesList());
        
        this.DoShowEvent(false);
    }

    private bool IsBuyItemByLocal(string _itemKey) {
        return Singleton<GameBase>.Instance.SDKManager.inAppManager.GetIsBuyCompleteItem(this.itemKey);
    }

    private bool IsBuyItemByServer(string _inAppID) {
        return BecomeInappManager.Instance.IsBuyItem(_inAppID);
    }

    public void SetCheckBuyState() {
        if (!this.IsBuyItemByServer(inAppID) && !this.IsBuyItemByLocal(itemKey)) {
            this.eventObj.SetActive(false);
        }
        else {
            Debug.Log("==============================2 : " + BecomeInappManager.Instance.GetItemBuyRegDate(inAppID));
            // The time of day is dropped, so the elapsed count is whole days from midnight of the
            // purchase day. The event hides only once more than 14 days have passed, so day 14
            // still shows.
            DateTime buyTime = DateTime.Parse(BecomeInappManager.Instance.GetItemBuyRegDate(inAppID));
            DateTime sellDate = new DateTime(buyTime.Year, buyTime.Month, buyTime.Day);
            TimeSpan passDate = Singleton<GameBase>.Instance.timeCheckManager.GetDifferenceToToday(sellDate);
            if (passDate.Days > 14) {
                this.eventObj.SetActive(false);
            }
            else {
                this.DoShowEvent(false);
            }

        }
    }

    private void DoShowEvent(bool _isForceShow = false) {
        this.eventObj.SetActive(true);
        Debug.Log("==============================3");
        // A missing daily timer means the reward was never claimed, so it is available at once.
        if (!Singleton<GameBase>.Instance.timeCheckManager.IsSavedLimitedDay(dailyRewadKey)) {
            m_isCanGetReward = true;
            Debug.Log("==============================4_1");
        }
        else {
            m_isCanGetReward = this.IsPastLimitedDay(dailyRewadKey);
            Debug.Log("==============================4_2");
        }
        Debug.Log("=============================5");
        Debug.Log("=====================m_isCanGetReward : " + m_isCanGetReward);
        this.goldGetAlertGroup.SetActive(m_isCanGetReward);
        
        this.SetRemainEventTime(itemKey, _isForceShow);
    }

    public void OnGoldReward() {
        // The flag set by DoShowEvent blocks a second claim before the one-day timer passes.
        if (!this.m_isCanGetReward) {
            return;
        }

        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("EVERY_GOLD_GET_ALERT"), Localization.Get("COMMON_OK"), string.Empty, false, false);
        // Gold is credited and the one-day timer saved before the flag is cleared. The cloud save
        // at the end persists both.
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, 5000.ToString());
        Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay(this.dailyRewadKey, TimeCheckManager.eTimerType.Day, 1, true);
        this.m_isCanGetReward = false;
        this.goldGetAlertGroup.SetActive(false);

        TimeSpan checkDay = Singleton<GameBase>.Instance.timeCheckManager.GetRemainEventTime(this.itemKey);

        Singleton<GameBase>.Instance.dataManager.SaveCloud();
    }

    private bool IsPastLimitedDay(string _itemKey) {
        return Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDay(_itemKey, false);
    }

    private void SetRemainEventTime(string _itemKey, bool _isFoceShow = false) {
        DateTime outDate = DateTime.Now;
        // If the purchase date cannot be read or parsed, the current time is used, so the count
        // starts from today.
        try {
            outDate = DateTime.Parse(BecomeInappManager.Instance.GetItemBuyRegDate(inAppID));
        }
        catch {
            outDate = DateTime.Now;
        }
        
        DateTime sellDate = new DateTime(outDate.Year, outDate.Month, outDate.Day);
        TimeSpan passDate = Singleton<GameBase>.Instance.timeCheckManager.GetDifferenceToToday(sellDate);
        // For example, 3 days after purchase shows "11". From 14 days on, the label shows "Day"
        // instead of zero or a negative number.
        int      setDay   = 14 - passDate.Days;
        string   showDay  = setDay.ToString();
        if (setDay <= 0) {
            showDay = "Day";
        }
        this.timerLabel.text = string.Format(Localization.Get("D-DAY_ALERT"), showDay);
    }
}
