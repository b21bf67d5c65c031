/*
 * Keeps a limited-time in-app offer visible only while it is unbought and still inside its sale
 * window. Each check maps INAPP_KEY to its data key. If the item is bought or the limit has
 * passed, it hides curObj and notifies eventEndCallObj. Otherwise it records the sale start the
 * first time and refreshes the countdown label. Checks run on enable, on resume from pause, on a
 * purchase-complete event, and every 60 seconds when isUseTimeChecker is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class EventTimerCheck : MonoBehaviour {
    [SerializeField] private string INAPP_KEY           = string.Empty;
    public UILabel                  timerInfoLabel;
    public string                   timeInfoLabelLocalizeKey;
    public GameObject               eventEndCallObj;
    public string                   eventEndCallFunc;
    public GameObject               curObj;
    public bool                     isUseTimeChecker;

    private string checkKey = string.Empty;

    private void OnEnable() {
        this.SetCheckEnable();

        EventManager.EVENT_INAPP_BUY_COMPLETE += this.InAppSuccess;

        if (this.isUseTimeChecker) {
            StartCoroutine(this.TimeChecker());
        }
    }

    private void OnDisable() {

        EventManager.EVENT_INAPP_BUY_COMPLETE -= this.InAppSuccess;
    }

    private void InAppSuccess(string _itemKey) {
        // The event passes a data key, so INAPP_KEY is mapped to its data key before comparing.
        // Purchases of other items are ignored.
        if (_itemKey.Equals(Singleton<GameBase>.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey(this.INAPP_KEY))) {
            this.SetShowItemEvent(false);
        }
    }

    private void SetShowItemEvent(bool _isShowEvent) {
        this.curObj.SetActive(false);

        // The callback is sent only when both a target object and a method name are set.
        // SendMessage calls the named method on that object's components.
        if ((this.eventEndCallObj != null) && !string.IsNullOrEmpty(this.eventEndCallFunc)) {
            this.eventEndCallObj.SendMessage(this.eventEndCallFunc);
        }
    }

    private void SetCheckEnable() {
        string itemKey = Singleton<GameBase>.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey(this.INAPP_KEY);
        bool isBuyItem = Singleton<GameBase>.Instance.SDKManager.inAppManager.GetIsBuyCompleteItem(itemKey);
        if (isBuyItem || this.IsPastLimitedDay(itemKey)) {
            this.SetShowItemEvent(false);
        }
        else {
            // The start time is saved only the first time, so every later check counts down from
            // the same moment. A cloud save follows so the start time persists.
            if (!Singleton<GameBase>.Instance.timeCheckManager.IsAlreadySaveDate(itemKey)) {
                this.SaveShowItemTime(itemKey, Singleton<GameBase>.Instance.SDKManager.inAppManager.GetSellTime(INAPP_KEY));
                Singleton<GameBase>.Instance.dataManager.SaveCloud();
            }

            this.SetRemainEventTime(itemKey);
        }
    }

    private IEnumerator TimeChecker() {
        while (true) {
            SetCheckEnable();

            yield return new WaitForSeconds(60f);
        }
    }

    private void SetRemainEventTime(string _itemKey) {
        TimeSpan remainTime = Singleton<GameBase>.Instance.timeCheckManager.GetRemainEventTime(_itemKey);
        // Days are shown plus one, so 2 days and 5 hours remaining fills the format with 3 and 5.
        this.timerInfoLabel.text = string.Format(Localization.Get(timeInfoLabelLocalizeKey), (remainTime.Days + 1).ToString(), remainTime.Hours.ToString());
    }

    private bool IsPastLimitedDay(string _itemKey) {
        return Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDay(_itemKey, false);
    }

    public void SaveShowItemTime(string _itemKey, string _durationDate) {
        // Expects "PREFIX_NUMBER": "DAY_3" gives Day with 3 and "HOUR_12" gives Hour with 12. Any
        // other prefix leaves Undefine, and a value without an underscore or a number makes the
        // parse throw.
        string[]                         splitValue = _durationDate.Split('_');
        int                              setTime    = int.Parse(splitValue[1]);
        TimeCheckManager.eTimerType timerType  = TimeCheckManager.eTimerType.Undefine;

        switch (splitValue[0]) {
            case "DAY"  : { timerType = TimeCheckManager.eTimerType.Day; break; }
            case "HOUR" : { timerType = TimeCheckManager.eTimerType.Hour; break; }
        }

        Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay(_itemKey, timerType, setTime, false);
    }

    private void OnApplicationPause(bool pause) {
        // Rechecks only on resume (pause false), so time that passed in the background is applied.
        if (pause == false) {
            this.SetCheckEnable();
        }
    }
}
