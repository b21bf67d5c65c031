/*
 * Drives a purchasable pack tile built on ChargePKUnit. On enable it maps inAppID to a data key,
 * asks the in-app manager whether that item is already bought and shows the matching state object.
 * While enabled it listens for purchase completion and switches the tile to the bought state. The
 * pack counts as buyable only while the player lacks the premium normal-look set, and a blocked
 * purchase adds a pack-specific popup.
 */
using UnityEngine;

public class PK_RabbitSet : ChargePKUnit {

    /// <summary>
    /// The enum's integer values double as indexes into buyStateOBj: GetItemComplete 0, BuyComplete
    /// 1, CanBuyItem 2.
    /// </summary>
    public enum eItemBuyState : int
    {
        GetItemComplete,
        BuyComplete,
        CanBuyItem,
        MAXCOUNT,
        Undefine
    }
    public UILabel getCompleteStateLabel;
    bool m_IsBuyItem;

	void OnEnable()
    {
        // State is read before subscribing, so a purchase finished while this was disabled still
        // shows as bought when it is re-enabled.
        SetCheckBuyState();
        EventManager.EVENT_INAPP_BUY_COMPLETE += InAppSuccess;
    }

    void OnDisable()
    {
        EventManager.EVENT_INAPP_BUY_COMPLETE -= InAppSuccess;
    }

    void InAppSuccess(string _itemKey)
    {
        // The event carries a data key, so inAppID goes through the same mapping before comparing;
        // completions for other products are ignored.
        if(_itemKey.Equals(Singleton<GameBase>.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey(inAppID)))
        {
            getCompleteStateLabel.text = Localization.Get("BUY_COMPLETE");
            SetBuyState(eItemBuyState.BuyComplete);
        }
    }

    //구매 상태를 확인한다.
    public void SetCheckBuyState()
    {
        string _itemKey = Singleton<GameBase>.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey(inAppID);
        bool _isBuy = Singleton<GameBase>.Instance.SDKManager.inAppManager.GetIsBuyCompleteItem(_itemKey);

        if (_isBuy)
        {
            
            getCompleteStateLabel.text = Localization.Get("BUY_COMPLETE");
            SetBuyState(eItemBuyState.BuyComplete);
        }
        else
        {
            SetBuyState(eItemBuyState.CanBuyItem);
        }
    }

    public override void CantBuyPKAlert()
    {
        base.CantBuyPKAlert();
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("RABBIT_PACK_ALERT"), Localization.Get("COMMON_OK"), string.Empty, false, false);
    }

    public override bool IsCanBuyPK()
    {
        base.IsCanBuyPK();
        // The tile is buyable exactly when the premium set part is not owned.
        bool _isHave = Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlNormalItem(CommonDefine.eGirlNormalLookType.Premium, CommonDefine.eNormalLookParts.Set);
        return !_isHave;
    }

    #region UI method
    void SetBuyState(eItemBuyState _stateObj)
    {
        for (int i = 0; i < buyStateOBj.Length; i++)
        {
            // Only the object whose index equals the enum value stays active; e.g. CanBuyItem (2)
            // shows buyStateOBj[2] and hides all the others.
            buyStateOBj[i].SetActive(i.Equals((int)_stateObj));
        }
    }
    #endregion
}
