/*
 * Turns a store purchase into in-game rewards, using a sell table loaded as JSON from a
 * language-specific path. Purchase requests go to BecomeInappManager, and its PurchaseSucceedEvent
 * runs InAppSuccess. InAppSuccess starts the BuyInAppComplete coroutine, keyed by product id. That
 * coroutine marks the item as bought and saves it, may switch on ad-free mode, builds reward
 * entries through SetItems and hands them to goodsData. It then raises EVENT_INAPP_BUY_COMPLETE,
 * which stores the item key in m_ItemKey for the reward-complete event that comes later. Bought
 * flags, the ad-removal flag and limited-item dates are kept in dataManager under formatted keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MelviRia;
using SA.Common.Pattern;
using System;

public class RInappManager : MonoBehaviour 
{
    public ItemRewardPop rewardPop;
    public InviteTicketPop_CharacterManager boyTicketPop;

    /// <summary>
    /// Parsed by name from each reward's "GetType" text with Enum.Parse, so the sell data must
    /// spell "Immediate" or "LimitedDay" exactly; any other text throws.
    /// </summary>
    private enum eGetType
    {
        Immediate = 0,
        LimitedDay,
    }

    /// <summary>
    /// Sell table indexed by in-app key, with each entry read for "key", "IsRemoveAD", "Items" and
    /// "Sell_Time". Start fills it; GetDataKeyByInAppKey reloads it when it is null, but the other
    /// readers do not.
    /// </summary>
    private JSONObject m_SellData;
    
    public const string BUY_REMOVE_AD = "BuyRemoveAD";
    /// <summary>
    /// Format patterns for dataManager keys, for example item key "PK1" becomes "buy_PK1" and
    /// "ItemDay_PK1".
    /// </summary>
    public const string IS_BUY_HEAD = "buy_{0}";
    public const string LIMITED_ITEM_DAY = "ItemDay_{0}";

    private List<string> m_AlreadyItemList = new List<string>();

    private bool isShowPop = true;
    private List<CanGetDataInfo> m_DataInfoList = new List<CanGetDataInfo>();

    private string m_ItemKey = string.Empty;

    /// <summary>
    /// Remembers the last bought item key so that EventInappRewardComplete, which is raised
    /// separately, knows which item's follow-up to run.
    /// </summary>
    private void EventInappBuyComplete(string _itemKey)
    {
        m_ItemKey = _itemKey;   
    }

    private void EventInappRewardComplete()
    {
        // Only "BoyTicketPK" has a follow-up; every other key is ignored.
        switch(m_ItemKey)
        {
            case "BoyTicketPK": CheckBoyTicket();break;
            default:break;
         
        }
    }

    private void CheckBoyTicket()
    { 
        //조건을 추가 하였다.
        if (Singleton<GameBase>.Instance.sceneManager.curScene.Equals(CommonDefine.eScene.Scene_WaitRoom))
        {
            
        }
        else
        {
            // Reached only when the current scene is not the wait room; inside the wait room
            // nothing is opened.
            Singleton<GameBase>.Instance.popupManager.OpenPopupForce(boyTicketPop, false);
        }

       
    }
    
 

    void Start()
    {
        LoadSellData();    
    }

    private void LoadSellData()
    {
        m_SellData = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/SellInfoData", Global_Base.GetLanguageFileString_B()));
    }

    void OnEnable()
    {
        // Each subscription is paired with a removal in OnDisable, and InitManager runs again on
        // every enable.
        EventManager.EVENT_INAPP_BUY_COMPLETE += EventInappBuyComplete;
        EventManager.EVENT_INAPP_REWARD_COMPLETE += EventInappRewardComplete;

        BecomeInappManager.PurchaseSucceedEvent += InAppSuccess;

        InitManager();
    }

    void OnDisable()
    {
        EventManager.EVENT_INAPP_BUY_COMPLETE -= EventInappBuyComplete;
        EventManager.EVENT_INAPP_REWARD_COMPLETE -= EventInappRewardComplete;

        BecomeInappManager.PurchaseSucceedEvent -= InAppSuccess;
    }

    void InitManager()
    {
        Debug.Log("================!!!!!!!!!!!!!!!!!!!!!! InitManager CALL!!");

        BecomeInappManager.Instance.Init();
    }
    
    private void InAppSuccess(BecomeInappManager.Product _product)
    {
        StartCoroutine(BuyInAppComplete(_product.product_id,_product.product_cost));
    }

    public void InAppPurchase(string _id)
    {
        BecomeInappManager.Instance.InappPurchase(_id);
    }

    public string GetDataKeyByInAppKey(string _inAppKey)
    {
        if (m_SellData == null)
        {
            LoadSellData();
        }

        return ToString(m_SellData[_inAppKey]["key"]);
    }
    

    public IEnumerator BuyInAppComplete(string _inAppKey,int _iCost = 0)
    {
        // Yields one frame before handling the purchase.
        yield return null;

        Singleton<GameBase>.Instance.loadingObj.SetLoading(false);

        // Looks up the entry by store product id, then records the item as bought before any
        // reward is granted.
        JSONObject curItemData = m_SellData[_inAppKey];
        string itemKey = ToString(curItemData["key"]);
        SaveBuyCompleteItem(itemKey);
         
        Singleton<GameBase>.Instance.dataManager.UIdata.SaveRewardPackItem(itemKey);
        Singleton<GameBase>.Instance.dataManager.SaveCloud();

        // Ad-free mode is only set when it is not already on. IsRemoveAD must parse as a bool, or
        // bool.Parse throws.
        if (!BecomeAdPlugin.Instance.getAdFree())
        {
            string IsRemoveADItem = ToString(curItemData["IsRemoveAD"]);
            if (bool.Parse(IsRemoveADItem))
            {
                BecomeAdPlugin.Instance.setAdFree();
            }
        }

        JSONObject items = curItemData["Items"];
        List<RewardItemInfo> rewardItemInfoList = new List<RewardItemInfo>();
        // Entries for which SetItems returns null, which is the LimitedDay case, are left out of
        // the reward list.
        for (int i = 0; i < items.Count; i++)
        {
            var rewardInfo = new RewardItemInfo();
            rewardInfo = SetItems(itemKey, items[i]);

            if (rewardInfo != null)
            {
                rewardItemInfoList.Add(rewardInfo);
            }
        }

        

       StartCoroutine(Singleton<GameBase>.Instance.dataManager.goodsData.SetRewardItem(rewardItemInfoList, false));

        // While this component is enabled, raising the event runs EventInappBuyComplete here,
        // which sets m_ItemKey.
        EventManager.EVENT_INAPP_BUY_COMPLETE(itemKey);

        // Reports the cost with a fixed quantity of 1 and the currency "KRW".
        MiriRex.Instance.SendInappPurchase(_inAppKey, _iCost, 1, "KRW"); // inapp_key, cost_amount, cost_moneyUnit. currency

    }

    

    /// <summary>
    /// Immediate rewards take CanGetDataIndex and GetValue, parsed as int, plus a localized title;
    /// LimitedDay returns null.
    /// </summary>
    private RewardItemInfo SetItems(string _itemKey, JSONObject _curItemData)
    {
        string getTypeString = ToString(_curItemData["GetType"]);
        eGetType getType = (eGetType)Enum.Parse(typeof(eGetType), getTypeString);
        switch (getType)
        {
            case eGetType.Immediate:
                RewardItemInfo info = new RewardItemInfo();
                info.canGetDataIndex = int.Parse(ToString(_curItemData["CanGetDataIndex"]));
                info.getValue = int.Parse(ToString(_curItemData["GetValue"]));
                info.itemDesc = Localization.Get("INAPP_REWARD_TITLE");
                return info;
            case eGetType.LimitedDay:
                break;
        }

        return null;
    }

    /// <summary>
    /// Strips double quotes from both ends of the raw string, for example "\"PK1\"" becomes "PK1".
    /// </summary>
    private string ToString(JSONObject _data)
    {
        return _data.str.Trim(new char[] { '\"' });
    }

    public string GetSellTime(string _inAppKey)
    {
        return ToString(m_SellData[_inAppKey]["Sell_Time"]);
    }

    /// <summary>
    /// Target minus now, so the result is positive while _checkDate lies ahead; for example, a
    /// check at 10:00 with now at 08:30 gives 1:30.
    /// </summary>
    public TimeSpan GetRemainLimitedTimeSpan(DateTime _checkDate)
    {
        DateTime curDate = Singleton<GameBase>.Instance.timeCheckManager.GetCurDate();
        TimeSpan ts = _checkDate - curDate;
        return ts;
    }

    /// <summary>
    /// Now minus the given date, the reverse of GetRemainLimitedTimeSpan, so the result becomes
    /// positive once the date has passed.
    /// </summary>
    public TimeSpan GetRemainDailyTime(DateTime _checkDate)
    {
        DateTime curDate = Singleton<GameBase>.Instance.timeCheckManager.GetCurDate();
        TimeSpan ts = curDate - _checkDate;
        return ts;
    }

   
    public void SaveItemDay(string _key, string _date,bool _isSaveOnceData)
    {
        // With _isSaveOnceData, an existing non-empty date is kept, so the first saved date wins.
        if (_isSaveOnceData)
        {
            if (!string.IsNullOrEmpty(GetItemDay(_key)))
            {
                return;
            }
        }
        
        string saveKey = string.Format(LIMITED_ITEM_DAY, _key);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(saveKey, _date);
    }

    public string GetItemDay(string _key)
    {
        string saveKey = string.Format(LIMITED_ITEM_DAY, _key);
        return Singleton<GameBase>.Instance.dataManager.GetData(saveKey,string.Empty);
    }

    public bool IsHaveRemoveADItem()
    {
        string savedData = Singleton<GameBase>.Instance.dataManager.GetData(BUY_REMOVE_AD, "false");
        return bool.Parse(savedData);
        
    }

    public void SetHaveRemoveADItem(bool _isHave)
    {
        // Only true is ever written; false returns without clearing a stored value.
        if(!_isHave)
        {
            return;
        }

        Singleton<GameBase>.Instance.dataManager.SaveCurData(BUY_REMOVE_AD, _isHave.ToString());
    }

    public bool GetIsBuyCompleteItem(string _itemKey)
    {
        string saveKey = string.Format(IS_BUY_HEAD, _itemKey);
        // Items never saved default to "false".
        string savedValue = Singleton<GameBase>.Instance.dataManager.GetData(saveKey, "false");
        bool isBuy = bool.Parse(savedValue);

        return isBuy;
    }

    public void SaveBuyCompleteItem(string _itemKey)
    {
        string saveKey = string.Format(IS_BUY_HEAD, _itemKey);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(saveKey,"true");        
    }
 }
