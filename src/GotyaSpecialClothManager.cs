/*
 * Draws special-look clothes, either a boy's look or a girl's look, that the player does not yet
 * own. Boy looks are tracked as "<boyType>-<index>" strings and girl looks as "<index>" strings.
 * CheckHaveAllItem rebuilds the two not-owned lists, leaving out looks already drawn but not yet
 * saved. Each draw moves one key into a pending list. EventSaveGotyaItem adds the pending looks to
 * character data and raises the matching mission count by one each. EventRemoveResultItem undoes
 * both and clears the pending lists.
 */
using UnityEngine;
using MelviRia;
using System;
using System.Collections.Generic;

public class GotyaSpecialClothManager : GotyaItemController
{
    /// <summary>
    /// Only boyLook (0) and girlLook (1) can come out of the draw in DoSpecialClothGotya.
    /// </summary>
    private enum eSpecialLookGotyaType
    {
        boyLook,
        girlLook,
        MAXCOUNT,
        Undefine,
    }

    /// <summary>
    /// One shared result object, overwritten and returned by every draw.
    /// </summary>
    private GotyaItemInfo m_GotyaItemInfo = new GotyaItemInfo();

    /// <summary>
    /// Keys of boy looks neither owned nor pending. IsHaveAllBoysSpecialLook appends to this list,
    /// and only CheckHaveAllItem clears it.
    /// </summary>
    private List<string> m_DontHaveBoySpecialLookList = new List<string>();

    private List<string> m_DontHaveGirlLookList = new List<string>();

    /// <summary>
    /// Pending boy keys drawn since the last reset or removal.
    /// </summary>
    private List<string> m_CompGotyaBoyLookList = new List<string>();

    private List<string> m_CompGotyaGirlLookList = new List<string>();

    protected override void EventSaveGotyaItem()
    {
        base.EventSaveGotyaItem();
        // The mission count is raised before SaveBoySpecialLookData checks ownership, so it goes
        // up once per pending key either way.
        for (int i = 0; i < m_CompGotyaBoyLookList.Count; i++)
        {
            Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.BoyLook, 1);
            SaveBoySpecialLookData(m_CompGotyaBoyLookList[i]);
        }

        for (int i = 0; i < m_CompGotyaGirlLookList.Count; i++)
        {
            Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.GirlLook, 1);
            SaveGirlSpecialLookData(m_CompGotyaGirlLookList[i]);
        }
    }

    protected override void EventResetSaveGotyaItem()
    {
        base.EventResetSaveGotyaItem();
        m_CompGotyaBoyLookList.Clear();
        m_CompGotyaGirlLookList.Clear();
    }

    protected override void EventRemoveResultItem()
    {
        base.EventRemoveResultItem();
        RemovePrevItems();
    }

    private void RemovePrevItems()
    {
        if(m_CompGotyaBoyLookList.Count > 0)
        {
            // Each pending key lowers its mission count by one and removes the look, mirroring the
            // save loop.
            for (int i = 0; i < m_CompGotyaBoyLookList.Count; i++)
            {
                Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.BoyLook, -1);
                RemoveBoySpecialLookData(m_CompGotyaBoyLookList[i]);
            }

            m_CompGotyaBoyLookList.Clear();
        }

        if(m_CompGotyaGirlLookList.Count > 0)
        {
            for(int i = 0; i < m_CompGotyaGirlLookList.Count; i++)
            {
                Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.GirlLook, -1);
                RemoveGirlSpecialLookData(m_CompGotyaGirlLookList[i]);
            }

            m_CompGotyaGirlLookList.Clear();
        }
    }



    /// <summary>
    /// Both lists are cleared before the checks. The &amp;&amp; short-circuits, so while any boy
    /// look is missing the girl check is skipped and m_DontHaveGirlLookList stays empty.
    /// </summary>
    public override bool CheckHaveAllItem()
    {
        base.CheckHaveAllItem();
        m_DontHaveBoySpecialLookList.Clear();
        m_DontHaveGirlLookList.Clear();

        if (IsHaveAllBoysSpecialLook() && IsHaveAllGirlSpecialLook())
        {
            return true;
        }

        return false;
    }

  
    private bool IsHaveAllBoysSpecialLook()
    {
        bool isHave = true;
        // Boy types 0 to 5 are scanned. Each type's look count is the length of its JSON list, and
        // a missing look becomes a key such as "N-2" for look 2 of a type named N.
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < GetCurBoySpecialLookCount((CommonDefine.eCharacterType)i); j++)
            {
                if (!Singleton<GameBase>.Instance.dataManager.characterData.IsHaveBoySpecialLook((CommonDefine.eCharacterType)i, j))
                {
                    // A look already drawn in this session counts as held, so it is not offered
                    // again.
                    if (!m_CompGotyaBoyLookList.Contains(string.Format("{0}-{1}", (CommonDefine.eCharacterType)i, j)))
                    {
                        m_DontHaveBoySpecialLookList.Add(string.Format("{0}-{1}", (CommonDefine.eCharacterType)i, j));
                        isHave = false;
                    }
                }
            }

        }

        return isHave;
    }

    private bool IsHaveAllGirlSpecialLook()
    {
        bool isHave = true;
        // Girl looks are plain indices from 0 up to the JSON count, stored as "0", "1" and so on.
        for (int i = 0; i < GetGirlSpecialLookCount(); i++)
        {
            if (!Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlSpecialLook(i))
            {
                if (!m_CompGotyaGirlLookList.Contains(i.ToString()))
                {
                    m_DontHaveGirlLookList.Add(i.ToString());
                    isHave = false;
                }
            }
        }

        return isHave;
    }


    private int GetGirlSpecialLookCount()
    {
        return GetGirlJsonObj().Count;
    }
    
    private int GetCurBoySpecialLookCount(CommonDefine.eCharacterType _boyType)
    {
        return GetBoyJsonObj(_boyType).Count;
    }

    private JSONObject GetGirlJsonObj()
    {
        // The data path is picked by the current language string.
        return Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/GirlSpecialLookItemData", Global_Base.GetLanguageFileString_B()));
    }

    private JSONObject GetBoyJsonObj(CommonDefine.eCharacterType _boyType)
    {
        // Both {0} and {1} are the SpecialLook name, {2} is the boy type, and {3} is the language.
        // This gives "JsonDatas/<lang>/BoySpecialLook/SpecialLook_<boyType>".
        string curBoyPath = string.Format("JsonDatas/{3}/Boy{0}/{1}_{2}", CommonDefine.eBoyLookType.SpecialLook, CommonDefine.eBoyLookType.SpecialLook, _boyType, Global_Base.GetLanguageFileString_B());
        JSONObject curBoyList = Singleton<GameBase>.Instance.dataManager.GetJsonData(curBoyPath);
        return curBoyList;
    }


    public GotyaItemInfo DoSpecialClothGotya()
    {
        // The integer Range excludes 2, so the result is 0 (boy) or 1 (girl). The chosen method
        // fills m_GotyaItemInfo, which is then returned.
        int lookRandType = UnityEngine.Random.Range(0, 2);
        Debug.Log("======================= lookRandType : " + lookRandType);

        switch ((eSpecialLookGotyaType)lookRandType)
        {
            case eSpecialLookGotyaType.boyLook:
                DoBoyClothGotya();
                break;

            case eSpecialLookGotyaType.girlLook:
                DoGirlClothGotya();
                break;
        }

        return m_GotyaItemInfo;
    }

    private GotyaItemInfo DoBoyClothGotya()
    {
        // A boy draw is made while any boy look is missing. The key is split on '-' back into the
        // enum name and the look index.
        if (!IsHaveAllBoysSpecialLook())
        {
            int boyRandomIndex = UnityEngine.Random.Range(0, m_DontHaveBoySpecialLookList.Count);
            string[] splitResult = m_DontHaveBoySpecialLookList[boyRandomIndex].Split('-');
           
            CommonDefine.eCharacterType curBoyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), splitResult[0]);
            int curLookIndex = Convert.ToInt32(splitResult[1]);

            SetGotyaItemNames(curBoyType, splitResult[1]);
            JSONObject curBoyJsonObj = GetBoyJsonObj(curBoyType);

            // JSON string values print with surrounding quotes, so the quotes are trimmed to leave
            // a bare sprite name.
            m_GotyaItemInfo.iconSpriteName = curBoyJsonObj[curLookIndex]["Shop_Info"]["IconSpriteName"].ToString().Trim('"');

            m_CompGotyaBoyLookList.Add(m_DontHaveBoySpecialLookList[boyRandomIndex]);   
        }
        else
        {
            int lookRandomIndex = UnityEngine.Random.Range(0, m_DontHaveGirlLookList.Count);
            SetGotyaItemNames(CommonDefine.eCharacterType.girl, m_DontHaveGirlLookList[lookRandomIndex]);
            int curLookIndex = Convert.ToInt32(m_DontHaveGirlLookList[lookRandomIndex]);

            JSONObject curGirlLookjsonObj = GetGirlJsonObj();
            m_GotyaItemInfo.iconSpriteName = curGirlLookjsonObj[curLookIndex]["IconSprite"].ToString().Trim('"');
            m_CompGotyaGirlLookList.Add(m_DontHaveGirlLookList[lookRandomIndex]);
        }

        m_GotyaItemInfo.typeName = Localization.Get("ITEM_TYPE_4");

        return m_GotyaItemInfo;
    }

    private GotyaItemInfo DoGirlClothGotya()
    {
        // This mirrors DoBoyClothGotya with the roles swapped. Girl looks come first, and the boy
        // list is the fallback.
        if (!IsHaveAllGirlSpecialLook())
        {
            int girlRandomIndex = UnityEngine.Random.Range(0, m_DontHaveGirlLookList.Count);
            SetGotyaItemNames(CommonDefine.eCharacterType.girl, m_DontHaveGirlLookList[girlRandomIndex]);
            int curLookIndex = Convert.ToInt32(m_DontHaveGirlLookList[girlRandomIndex]);

            JSONObject curGirlLookjsonObj = GetGirlJsonObj();
            m_GotyaItemInfo.iconSpriteName = curGirlLookjsonObj[curLookIndex]["IconSprite"].ToString().Trim('"');
            m_CompGotyaGirlLookList.Add(m_DontHaveGirlLookList[girlRandomIndex]);
        }
        else
        {
            int boyRandomIndex = UnityEngine.Random.Range(0, m_DontHaveBoySpecialLookList.Count);
            string[] splitResult = m_DontHaveBoySpecialLookList[boyRandomIndex].Split('-');

            CommonDefine.eCharacterType curBoyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), splitResult[0]);
            int curLookIndex = Convert.ToInt32(splitResult[1]);

            SetGotyaItemNames(curBoyType, splitResult[1]);
            JSONObject curBoyJsonObj = GetBoyJsonObj(curBoyType);

            m_GotyaItemInfo.iconSpriteName = curBoyJsonObj[curLookIndex]["Shop_Info"]["IconSpriteName"].ToString().Trim('"');

            m_CompGotyaBoyLookList.Add(m_DontHaveBoySpecialLookList[boyRandomIndex]);
        }

        m_GotyaItemInfo.typeName = Localization.Get("ITEM_TYPE_4");

        return m_GotyaItemInfo;
    }



    /// <summary>
    /// Builds a localization key. For example, the girl type with index "3" gives
    /// "ITEM_girl_SpecialLook_3".
    /// </summary>
    private void SetGotyaItemNames(CommonDefine.eCharacterType _characterType, string _index)
    {
        m_GotyaItemInfo.itemName = Localization.Get(string.Format("ITEM_{0}_SpecialLook_{1}", _characterType.ToString(), _index));
    }


    private void SaveGirlSpecialLookData(string _lookIndex)
    {
        // Returns early for an owned look so it is not added twice.
        if (Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlSpecialLook(int.Parse(_lookIndex)))
        {
            return;
        }

        Singleton<GameBase>.Instance.dataManager.characterData.SetAddHaveGirlSpecialLookIndex(_lookIndex);
    }

    private void RemoveGirlSpecialLookData(string _lookIndex)
    {
        Singleton<GameBase>.Instance.dataManager.characterData.SetRemoveGirlSpecialLookIndex(_lookIndex);
    }

    /// <summary>
    /// Parses a "&lt;boyType&gt;-&lt;index&gt;" key back into its enum value and integer index
    /// before checking ownership.
    /// </summary>
    private void SaveBoySpecialLookData(string _boyData)
    {
        string[] splitResult = _boyData.Split('-');

        CommonDefine.eCharacterType curBoyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), splitResult[0]);
        int curLookIndex = Convert.ToInt32(splitResult[1]);

        bool isHave = Singleton<GameBase>.Instance.dataManager.characterData.IsHaveBoySpecialLook(curBoyType, curLookIndex);

        if (isHave)
        {
            return;
        }

        Singleton<GameBase>.Instance.dataManager.characterData.SetAddHaveBoysSpecialLookIndex(curBoyType, curLookIndex);
    }

    private void RemoveBoySpecialLookData(string _boyData)
    {
        string[] splitResult = _boyData.Split('-');

        CommonDefine.eCharacterType curBoyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), splitResult[0]);

        // The look index is passed on as the string part of the key, not parsed.
        Singleton<GameBase>.Instance.dataManager.characterData.SetRemoveBoySpecialLookIndex(curBoyType, splitResult[1]);
    }
}
