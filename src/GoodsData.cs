/*
 * Grants rewards described by rows of the CanGetData table, then shows a reward popup for each,
 * one after another. SetRewardItem is the entry point. It first turns already-owned look items
 * into gold through CheckAndSaveData, then applies each reward via SetReward and saves to the
 * cloud. Next it runs ShowRewardItemPop once per reward, waiting each time until OnCloseRewardPop
 * is called. The table is reloaded on every enable, and each reward's canGetDataIndex indexes it
 * directly. Items converted to gold are remembered in m_AlreadyItemList and, for coupons,
 * announced at the end.
 */
using UnityEngine;
using System.Collections;
using static CommonDefine;
using System.Collections.Generic;

public class GoodsData : MonoBehaviour {

    public ItemRewardPop rewardPop;
    public GetEventItemRewardPop basicRewardPop;

    /// <summary>
    /// Entries have the form "StringKey/gold". CheckAndSaveData fills them, and SetRewardItem
    /// splits them again to show the already-owned alerts.
    /// </summary>
    private List<string> m_AlreadyItemList = new List<string>();
    /// <summary>
    /// The popup coroutine spins while this is true; only OnCloseRewardPop clears it, and callers
    /// set it back to true before each popup.
    /// </summary>
    private bool isShowPop = true;
    private List<CanGetDataInfo> m_DataInfoList = new List<CanGetDataInfo>();

    void OnEnable()
    {
        SetGetDataInfo();       
    }

    private void SetGetDataInfo()
    {
        // The path depends on the current language; the resulting rows are addressed by
        // canGetDataIndex throughout this class.
        m_DataInfoList = XmlParser.Read<CanGetDataInfo>(string.Format("Datas/{0}/CanGetData", Global_Base.GetLanguageFileString_B()), false, false);        
    }



    public void SetGoodsReward(CommonDefine.eGoodsType _goodsType, int _value )
    {
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(_goodsType, _value.ToString());
    }

    private void SetGirlLookItemReward( string _saveKeyAndValue,  string _addKeyAndValue, string _checkHaveValue ,  string _itemName,  int _alreadyItemGoldValue, string _waitRoomListenerKey)
    {
        // SaveKeyAndValue is checked first; AddKeyAndValue is used only when it is empty, and then
        // CheckHaveValue supplies the key and value.
        if (!string.IsNullOrEmpty(_saveKeyAndValue))
        {
            string[] arrs = _saveKeyAndValue.Split('/');


            string loadData = Singleton<GameBase>.Instance.dataManager.GetData(arrs[0], "NULL");

            if (!string.IsNullOrEmpty(_waitRoomListenerKey))
           	{               
                    Singleton<GameBase>.Instance.dataManager.UIdata.SaveRewardPackItem(_waitRoomListenerKey);
            }
        }
        else if(!string.IsNullOrEmpty(_addKeyAndValue))
        {

            // CheckHaveValue is split on '/' into a save key and a value; index 1 is read, so a
            // string without '/' throws.
            string[] checkHaveValueArr = _checkHaveValue.Split('/');

            string loadData = Singleton<GameBase>.Instance.dataManager.GetData(checkHaveValueArr[0], "NULL");
            if ( !string.IsNullOrEmpty(loadData))
            {
                string[] arrs = checkHaveValueArr[1].Split(',');
            if (!string.IsNullOrEmpty(_waitRoomListenerKey))
	         {
                 Singleton<GameBase>.Instance.dataManager.UIdata.SaveRewardPackItem(_waitRoomListenerKey);
             }
            }
            else
            {
                // When the stored value is null or empty, CheckHaveValue's value is saved under
                // its key; in every branch with a listener key, that key is added to the reward
                // pack.
                Singleton<GameBase>.Instance.dataManager.SaveCurData(checkHaveValueArr[0], checkHaveValueArr[1]);


                   
            if (!string.IsNullOrEmpty(_waitRoomListenerKey))
	         {
                    Singleton<GameBase>.Instance.dataManager.UIdata.SaveRewardPackItem(_waitRoomListenerKey);
             }
            }
            
        }
    }


    private void SetBoyLookReward( string _lookBoyType, string _boyLookType, string _lookIndex, string _waitRoomListenerKey  )
    {
        // Enum.Parse throws if the table strings do not name a member of the enum.
        CommonDefine.eCharacterType lookBoyType = (CommonDefine.eCharacterType)System.Enum.Parse(typeof(CommonDefine.eCharacterType), _lookBoyType);
        CommonDefine.eBoyLookType boyLookType = (CommonDefine.eBoyLookType)System.Enum.Parse(typeof(CommonDefine.eBoyLookType), _boyLookType);

        // Only a look the character does not already own is added to the reward pack; an owned one
        // only logs.
        if( Singleton<GameBase>.Instance.dataManager.characterData.IsHaveBoyItem(lookBoyType, boyLookType, int.Parse(_lookIndex) ))
        {
            Debug.Log("======isAlreadyHaveBoyLook");
        }
        else
        {
		Singleton<GameBase>.Instance.dataManager.UIdata.SaveRewardPackItem(_waitRoomListenerKey);

        Debug.Log("======!isAlreadyHaveBoyLook");

        }

    }

    /// <summary>
    /// Each element is compared with an exact, case-sensitive match; an empty array returns false.
    /// </summary>
    bool IsContainString(string[] _checkArr, string _checkString)
    {
        for (int i = 0; i < _checkArr.Length; i++)
		{
			if( _checkArr[i].Equals( _checkString) )
            {
                return true;
            }
		}

        return false;
    }

    public bool isGoods(CommonDefine.eGoodsType _goodsType)
    {
        // Only goods types whose underlying value is 0 through 3 count as goods; every other type
        // is treated as an item.
        return (int)_goodsType < 4;
    }

    /// <summary>
    /// Goods format their localized string with the amount, so a string containing {0} with amount
    /// 50 shows 50 in that slot; items use the plain string. The coroutine then yields every frame
    /// until isShowPop turns false.
    /// </summary>
    IEnumerator ShowRewardItemPop(int _canGetDataIndex, int _getValue, string _rewardTitle, string _rewardDesc = "" )
    {
        CanGetDataInfo curRewardInfo = m_DataInfoList[_canGetDataIndex];
        CommonDefine.eGoodsType rewardGoodsType = (CommonDefine.eGoodsType)System.Enum.Parse(typeof(CommonDefine.eGoodsType), curRewardInfo.CanGetType);

        if (isGoods(rewardGoodsType))
        {
            string rewardItemName = string.Format(Localization.Get(  curRewardInfo.StringKey), _getValue);
            ShowRewardPop(curRewardInfo, _rewardTitle, rewardItemName , true, _rewardDesc);
        }
        else
        {
            string rewardItemName = Localization.Get(curRewardInfo.StringKey);
            ShowRewardPop(curRewardInfo, _rewardTitle, rewardItemName , false, _rewardDesc);
        }

        // Callers must set isShowPop to true before starting, or this loop ends at once.
        while(isShowPop)
        {
            yield return null;
        }
    }

    private void ShowRewardPop(CanGetDataInfo _curRewardInfo , string _title, string _rewardItemName, bool _isGoods , string _desc ="" )
    {
        rewardPop.iconSpriteName = _curRewardInfo.IconName;
        rewardPop.rewardItemName = _rewardItemName;
        rewardPop.couponDescTitle = _title;
        rewardPop.itemRewardDesc = _desc;
        rewardPop.isGoods = _isGoods;
        // The popup receives this object and the method name OnCloseRewardPop, the only member
        // that clears isShowPop and ends the wait.
        rewardPop.sendMsgObject = this.gameObject;
        rewardPop.sendMsgMethodName = "OnCloseRewardPop";
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(rewardPop, false);
    }

    public void OnCloseRewardPop()
    {
        isShowPop = false;
    }

    public IEnumerator SetRewardItem(List<RewardItemInfo> _rewardInfoList , bool _isCoupon = true)
    {
        // Cleared so that only items from this call produce already-owned alerts.
        m_AlreadyItemList.Clear();

        //광고 제거
        SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.setAdFree();
        BC21ADLib.HideADIcon();
        //배너 숨기가
        SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.hideBanner();            

        // Order matters: CheckAndSaveData reads ownership before SetItemData may save the item, so
        // an owned item is detected and paid in gold first.
        for (int i = 0; i < _rewardInfoList.Count; i++ )
        {
            CheckAndSaveData(_rewardInfoList[i]);
            SetItemData(_rewardInfoList[i]);
        }


        // Saved once after every reward is applied, before any popup appears.
        Singleton<GameBase>.Instance.dataManager.SaveCloud();

        for (int i = 0; i < _rewardInfoList.Count; i++ )
        {
            CanGetDataInfo curRewardInfo = m_DataInfoList[_rewardInfoList[i].canGetDataIndex];
            string itemName = Localization.Get(curRewardInfo.StringKey);
            // Reset before each popup so the coroutine waits for that popup's own close.
            isShowPop = true;
            yield return StartCoroutine(ShowRewardItemPop(_rewardInfoList[i].canGetDataIndex, _rewardInfoList[i].getValue, _rewardInfoList[i].itemDesc));
        }

        // Fires after all reward popups have closed and before the already-owned alerts.
        EventManager.EVENT_INAPP_REWARD_COMPLETE.Invoke();

        if( _isCoupon)
        {
            for (int i = 0; i < m_AlreadyItemList.Count; i++)
            {
                isShowPop = true;

                // An entry "ITEM_X/100" splits into the name key ITEM_X and the gold amount 100;
                // table row 0 supplies the icon and type for these alerts.
                var alreadyGold = m_AlreadyItemList[i].Split('/');
                var ment = string.Format(Localization.Get("ALREADY_REWARD_ALERT"), Localization.Get(alreadyGold[0]), alreadyGold[1]);
                yield return StartCoroutine(ShowRewardItemPop(0 , int.Parse(alreadyGold[1]) , Localization.Get("COMMON_ALERT") , ment));

            }
        }
    }



    /// <summary>
    /// Pays gold instead of the item when it is already owned. Ownership is tested by row kind: a
    /// boy look owned by the character, a save key already holding the value, or a comma list
    /// already containing it.
    /// </summary>
    private void CheckAndSaveData(RewardItemInfo _rewardInfo)
    {
        CanGetDataInfo curRewardInfo = m_DataInfoList[_rewardInfo.canGetDataIndex];

        if ( !string.IsNullOrEmpty( curRewardInfo.LookBoyType ) )
        {
        CommonDefine.eCharacterType lookBoyType = (CommonDefine.eCharacterType)System.Enum.Parse(typeof(CommonDefine.eCharacterType), curRewardInfo.LookBoyType);
        CommonDefine.eBoyLookType boyLookType = (CommonDefine.eBoyLookType)System.Enum.Parse(typeof(CommonDefine.eBoyLookType), curRewardInfo.BoyLookType);

            if (Singleton<GameBase>.Instance.dataManager.characterData.IsHaveBoyItem(lookBoyType, boyLookType, int.Parse(curRewardInfo.LookIndex)))
            {
                 Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, _rewardInfo.getValue.ToString());


                 m_AlreadyItemList.Add(string.Format("{0}/{1}", curRewardInfo.StringKey, _rewardInfo.getValue));
            }

        }
        else if (!string.IsNullOrEmpty(curRewardInfo.SaveKeyAndValue))
        {
            string[] arrs = curRewardInfo.SaveKeyAndValue.Split('/');

            string loadData = Singleton<GameBase>.Instance.dataManager.GetData(arrs[0], "NULL");

            // Equal means owned, and gold is paid unless the amount is zero or less; otherwise the
            // value is saved under the key now.
            if (string.Equals(loadData, arrs[1] ))
            {
                if (_rewardInfo.getValue <= 0)
			    {
				    return;
			    }

                Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, _rewardInfo.getValue.ToString());

                m_AlreadyItemList.Add(string.Format("{0}/{1}", curRewardInfo.StringKey, _rewardInfo.getValue));

            }
            else
            {
                   
                Singleton<GameBase>.Instance.dataManager.SaveCurData(arrs[0], arrs[1]);

            }
            
        }
        else if(!string.IsNullOrEmpty(curRewardInfo.AddKeyAndValue))
        {
            string[] checkHaveValueArr = curRewardInfo.CheckHaveValue.Split('/');

            string loadData = Singleton<GameBase>.Instance.dataManager.GetData(checkHaveValueArr[0], "NULL");
            
       
            if (!string.IsNullOrEmpty(loadData))
            {
                 // The stored value is a comma list such as "a,b,c"; the item counts as owned when
                 // CheckHaveValue's second part equals one element exactly.
                 string[] arrs = loadData.Split(',');
                    
                   if (IsContainString(arrs, checkHaveValueArr[1]))
                   {
                        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, _rewardInfo.getValue.ToString());

                        m_AlreadyItemList.Add(string.Format("{0}/{1}", curRewardInfo.StringKey, _rewardInfo.getValue));
                   }
                 
            }
        
        }
    }



    private void SetItemData( RewardItemInfo _rewardItemInfo)
    {
        SetReward(_rewardItemInfo.canGetDataIndex, _rewardItemInfo.getValue);
    }



    /// <summary>
    /// Routes by type: goods add the amount through SetGoodsReward, rows with LookBoyType go to
    /// SetBoyLookReward, and everything else goes to SetGirlLookItemReward.
    /// </summary>
    private void SetReward(int _canGetDataIndex, int _getValue )
    {
        CanGetDataInfo curRewardInfo = m_DataInfoList[_canGetDataIndex];

        CommonDefine.eGoodsType rewardGoodsType = (CommonDefine.eGoodsType)System.Enum.Parse(typeof(CommonDefine.eGoodsType), curRewardInfo.CanGetType);

        Debug.Log("===========CheckWaitRoomKey : " + curRewardInfo.CheckWaitRoomKey);
        Debug.Log("===========CheckWaitRoomKey : " + curRewardInfo.LookBoyType);


        if (isGoods(rewardGoodsType))
        {
            SetGoodsReward(rewardGoodsType, _getValue );
        }
        else if (!string.IsNullOrEmpty(curRewardInfo.LookBoyType))
        {
            SetBoyLookReward(curRewardInfo.LookBoyType, curRewardInfo.BoyLookType, curRewardInfo.LookIndex, curRewardInfo.CheckWaitRoomKey);
        }
        else
        {
            string itemName = Localization.Get(curRewardInfo.StringKey);

            SetGirlLookItemReward(curRewardInfo.SaveKeyAndValue, curRewardInfo.AddKeyAndValue, curRewardInfo.CheckHaveValue , itemName , _getValue , curRewardInfo.CheckWaitRoomKey );
        }
    }

    public void GoodsChargeVideoCount()
    {        
    }
}
