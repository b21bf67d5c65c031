/*
 * Listens for coupon redemption results and turns them into in-game rewards or an error popup. On
 * enable it subscribes to the coupon manager's reward and failure events and loads a coupon table
 * for the current language. Each server reward's compIdx is a position in that table, which gives
 * the item index to grant, and compCnt gives the amount. On success it clears the loading
 * indicator, saves to the cloud and starts the goods data's reward coroutine. On failure it maps
 * known codes to localized text and shows a common popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class CouponRewardInfo
{
    public string CanGetDataIndex = string.Empty;
}

public class CheckCouponManager : MonoBehaviour {

    /// <summary>
    /// Holds the rows read from the coupon data file, in file order, so a row's position is the
    /// compIdx the server sends; LoadCouponData replaces this empty starting list.
    /// </summary>
    List<CouponRewardInfo> rewardInfoList = new List<CouponRewardInfo>();
    /// <summary>
    /// Set by OnApplicationQuit, which Unity calls before OnDisable during shutdown, so OnDisable
    /// can tell a quit apart from an ordinary disable.
    /// </summary>
    bool isQuitting = false;

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    void OnEnable()
    {
        Singleton<CouponManager>.Instance.OnReward += OnCouponReward;
        Singleton<CouponManager>.Instance.OnFailed += OnCouponFail;
        // Reloaded on every enable, so the table follows whatever language string is current at
        // that moment.
        LoadCouponData();
    }

    void OnDisable()
    {
        // Skips unsubscribing when the application is shutting down.
        if (isQuitting)
            return;

        Singleton<CouponManager>.Instance.OnReward -= OnCouponReward;
        Singleton<CouponManager>.Instance.OnFailed -= OnCouponFail;
    }

    void LoadCouponData()
    {
        // The path embeds the language string, e.g. a value of "EN" reads "Datas/EN/CouponData";
        // the result replaces the whole list.
        rewardInfoList = XmlParser.Read<CouponRewardInfo>(string.Format("Datas/{0}/CouponData",Global_Base.GetLanguageFileString_B()), false, false, false);
    }

    void OnCouponReward(CouponServerData.Reward[] _rewards)
    {
        // The loading indicator is cleared first in both handlers, so it goes away whatever
        // happens later in the method.
        Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
        
        List<RewardItemInfo> _rewardItemList = new List<RewardItemInfo>();
        for (int i = 0; i < _rewards.Length; i++)
        {
            RewardItemInfo _rewardInfoData = new RewardItemInfo();
            Debug.Log("=========_rewards[i].compIdx : " + _rewards[i].compIdx);
            // compIdx is a zero-based index, so compIdx 2 reads the third row, and a
            // CanGetDataIndex of "105" becomes 105; an index outside the list or a non-numeric
            // string throws, and the save and reward steps below do not run.
            int _giveItemIdx = int.Parse(rewardInfoList[_rewards[i].compIdx].CanGetDataIndex);
            _rewardInfoData.canGetDataIndex = _giveItemIdx;
            _rewardInfoData.getValue = _rewards[i].compCnt;
            // Every coupon reward gets the same localized title as its description.
            _rewardInfoData.itemDesc = Localization.Get("COUPON_REWARD_TITLE");
            _rewardItemList.Add(_rewardInfoData);
        }

        Singleton<GameBase>.Instance.dataManager.SaveCloud();
        // The coroutine is started on this component, so it stops if this GameObject is
        // deactivated or destroyed before it finishes.
        StartCoroutine(Singleton<GameBase>.Instance.dataManager.goodsData.SetRewardItem(_rewardItemList, true));
    }

    void OnCouponFail(string _code, string _des)
    {
        Singleton<GameBase>.Instance.loadingObj.SetLoading(false);
        string _failString = string.Format("{0}", _des);
        // Each known code replaces _des with a localized string; note that "IC" uses a differently
        // named key from the others.
        switch (_code)
        {
            case "CUBU":
                _failString = Localization.Get("Text_CUBU");
                break;
            case "CUA":
                _failString = Localization.Get("Text_CUA");
                break;
            case "CEA":
                _failString = Localization.Get("Text_CEA");
                break;
            case "IC":
                _failString = Localization.Get("COUPON_NUM_FAIL");
                break;
            case "NEU":
                _failString = Localization.Get("Text_NEU");
                break;
            case "N":
                _failString = Localization.Get("Text_N");
                break;
            default:
                // Unknown codes show the server text with the code below it, e.g. _des "Expired"
                // and _code "X9" give "Expired\n(X9)".
                _failString = string.Format("{0}\n({1})", _des, _code);
                break;
        }
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), _failString, Localization.Get("COMMON_OK"), string.Empty, false, false);
    }
}
