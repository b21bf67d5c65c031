/*
 * Keeps the player's story progress. Nearly every member formats one of the key templates below
 * with a script type, story key or file path, then reads or writes a string through
 * Singleton<GameBase>.Instance.dataManager and parses it back into a bool, int or enum, passing
 * GetData a fallback text. Lists such as happy-ending boys, minicut indices and connecting file
 * paths are stored as one comma-joined string. Like points pass through SaveStoryLikePoint, which
 * adds into boyLikePointDic and writes parallel value and boy lists, and GetStoryLikePointList,
 * which reads them back. Other values, such as the back scene and the current story boy, live only
 * in memory on this instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class StoryData : MonoBehaviour
{

    /// <summary>
    /// Each {n} is filled by string.Format in the matching getter and setter. A save and a load
    /// meet only when both format the same template with the same arguments in the same order.
    /// </summary>
    public const string CUR_EPISODE_STORY_NUM_HEADER = "EpisodeCurStoryNum";
    public const string LAST_EPISODE_SELECTION_INDEX_HEADER = "LastEpisodeSelectionIndex_{0}";
    public const string STORY_INDEX_HEADER = "StoryIndex_{0}_{1}_{2}";

    public const string STORY_BGMFILE = "Episode_BGMFile_{0}_{1}";
    public const string STORY_BGFILE = "Episode_BGFile_{0}_{1}";
    public const string SELECTION_AD_COUNT = "SelectionAdCount_{0}";


    #region playerperf
    public const string CURSTORYTYPEANDINDEX = "CurStoryType";
    public const string ISBUYSELECTIONHINT = "BuySelectionHint_";
    public const string ISBUYSELECTIONGOLD = "BuySelectionGold";
    public const string ISOPEN_MINISTORY_HEADER = "IsOpenMiniStory_{0}";

    public const string CONNECTING_STORY = "connectStory_{0}_{1}";

    public const string IS_BUY_GOLD_SELECTION = "IsBuyGoldSelection_{0}_{1}";

    public const string GET_STORY_GOLD = "GetStoryGold";
    public const string CUR_SCRIPT_GOLD = "CurScriptGold_{0}_{1}";
    public const string CUR_SCRIPT_ALBUM_KEY = "CurScriptAlbum_{0}_{1}";
    public const string CUR_SCRIPT_GOTYA_TICKET = "CurScriptGotyaTicket_{0}_{1}";

    public const string GET_STORY_LIKE_POINT = "GetStoryLikePoint_{0}_{1}";
    public const string GET_STORY_LIKE_POINT_BOY = "GetStoryLikePointBoy_{0}_{1}";
    public const string GET_STORY_LIKE_POINT_SCRIPT = "GetStoryLikeScript{0}_{1}";

    public const string CONNECTING_ENDING_STORY_PATH = "ConnectingEndStory_{0}";

    public const string ENDING_STORY_TYPE = "EndingStoryType";
    public const string HAPPY_ENDING_BOY_ARR = "HappyEndingBoyArr";
    public const string RECORD_MINICUT_ARR = "RecordMinicutArr";
    public const string IS_COMPLETE_EPISODE = "IsCompleteEpisode";
    public const string IS_COMPLETE_PROLOGUE = "isCompletePrologue";
    public const string IS_COMPLETE_ENDING = "isCompleteEnding";

    /// <summary>
    /// The reward key takes script type, story key and goods type. SetStoryRewardItem,
    /// IsAlreadyGetRewardItem and ResetRewardStoryItem all format it the same way.
    /// </summary>
    public const string IS_GET_STORY_REWARD = "Reward_{0}_{1}_{2}";

    public const string IS_ALREADY_SHOW_STORY = "alreadyShow_{0}";
    public const string IS_COMPLETE_ALL_EPISODE = "completeEpi";

    public const string SELECT_ENDING_BOY = "SelectEndingBoy";

    public const string OPEN_ILLUST = "OpenIllust_{0}_{1}";

    #endregion

    /// <summary>
    /// These flags, backScene, curStoryInfoType and loadFileName are held in memory only. Unlike
    /// the dataManager-backed properties, they start from their defaults on each new instance.
    /// </summary>
    private bool m_isShowEndingToast;
    private bool m_isShowEndingStoryForce;
    private CommonDefine.eScene m_BackScene;


    public CommonDefine.eCharacterType curStoryBoy { get { return m_CurStoryBoy; } }
    private CommonDefine.eStoryInfoType m_CurStoryInfoType;
    private const string CLOSE_ALBUM_COUNT = "closeAlbum";
  
  






    /// <summary>
    /// Stored as text under CLOSE_ALBUM_COUNT and read with int.Parse. It reads as 40 when GetData
    /// falls back to "40", and the stored text must be an integer.
    /// </summary>
    public int closeAlbumStoryCount
    {
        get
        {
            return int.Parse(Singleton<GameBase>.Instance.dataManager.GetData(CLOSE_ALBUM_COUNT,"40"));
        }
        set
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(CLOSE_ALBUM_COUNT, value.ToString());
        }
    }



    #region BATCH_LIKE_POINT

    /// <summary>
    /// Defaults to true, and ResetBatchUseState puts it back to true.
    /// </summary>
    bool m_IsUseBatchLikePoint = true;
    public bool isUseBatchLikePoint
    {
        get
        {
            return m_IsUseBatchLikePoint;
        }
        set
        {
            m_IsUseBatchLikePoint = value;
        }
    }
    /// <summary>
    /// Persisted by enum name. The fallback "Undefine" and any stored text must be eCharacterType
    /// member names, because Enum.Parse throws on a name it cannot match.
    /// </summary>
    public CommonDefine.eCharacterType endingBoy
    {
        get
        {
            return (CommonDefine.eCharacterType)System.Enum.Parse(typeof(CommonDefine.eCharacterType), Singleton<GameBase>.Instance.dataManager.GetData(SELECT_ENDING_BOY, "Undefine"));

        }
        set
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(SELECT_ENDING_BOY, value.ToString());
        }
    }
    #endregion



    public void ResetBatchUseState()
    {
        this.isUseBatchLikePoint = true;
    }

    CommonDefine.eScriptType m_ScriptType = CommonDefine.eScriptType.Undefine;
    /// <summary>
    /// Set by callers and kept in memory. It is separate from curScriptType(), which derives the
    /// type from the StoryInfo in storyResourceData, so the two can differ.
    /// </summary>
    public CommonDefine.eScriptType curStoryType
    {
        get
        {
            return m_ScriptType;
        }
        set
        {
            m_ScriptType = value;
        }
    }

    /// <summary>
    /// Both completion flags are saved with bool.ToString ("True"/"False") and read with
    /// bool.Parse, which ignores case, so saved values and the "false" fallback parse alike.
    /// </summary>
    public bool isCompletePrologue
    {
        get
        {
            string completeEndingStr = Singleton<GameBase>.Instance.dataManager.GetData(IS_COMPLETE_PROLOGUE, "false");
            return bool.Parse(completeEndingStr);
        }
        set
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(IS_COMPLETE_PROLOGUE, value.ToString());
        }
    }

    public bool isCompleteEnding
    {
        get
        {
            string completeEndingStr = Singleton<GameBase>.Instance.dataManager.GetData(IS_COMPLETE_ENDING, "false");
            return bool.Parse(completeEndingStr);
        }
        set
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(IS_COMPLETE_ENDING, value.ToString());
        }
    }

    public bool isShowEndingToast
    {
        get
        {
            // While the force flag is set, the toast is reported off whatever was stored. With
            // toast=true and force=true the getter returns false, and once force is cleared it
            // returns true again.
            if (isShowEndingStoryForce)
            {
                return false;
            }
            return m_isShowEndingToast;
        }
        set
        {
            m_isShowEndingToast = value;
        }
    }
    public bool isShowEndingStoryForce
    {
        get
        {
            return m_isShowEndingStoryForce;
        }
        set
        {
            m_isShowEndingStoryForce = value;
        }
    }

    public CommonDefine.eScene backScene
    {
        get
        {
            return m_BackScene;
        }
        set
        {
            m_BackScene = value;
        }
    }

    public CommonDefine.eStoryInfoType curStoryInfoType
    {
        get
        {
            return m_CurStoryInfoType;
        }
        set
        {
            m_CurStoryInfoType = value;
        }
    }

    private string m_LoadFileName;
    public string loadFileName
    {
        get
        {
            return m_LoadFileName;
        }
        set
        {
            m_LoadFileName = value;
        }
    }




    /// <summary>
    /// Joins the paths with a comma between entries and none at the end, e.g. ["a","b","c"] →
    /// "a,b,c", and an empty list → "". Paths must not contain commas, since
    /// GetConnectingStoryFilePathList splits on them. Only the script type ends up in the key,
    /// matching GetConnectingStoryFilePathList and ResetConnectingStoryFile.
    /// </summary>
    public void SaveConnectingStory(List<string> _filePathList, CommonDefine.eScriptType _scriptType, string _scriptKey)
    {
        StringBuilder sb = new StringBuilder();
        for ( int i = 0; i < _filePathList.Count; i++)
        {
            sb.Append(_filePathList[i]);
            if ( i != (_filePathList.Count - 1) )
            {
                sb.Append(',');
            }
        }
        string key = string.Format(CONNECTING_ENDING_STORY_PATH, _scriptType, _scriptType);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(key, sb.ToString());
    }

    #region EPISODE_ENDING

    /// <summary>
    /// 해당 스토리가 재생된 파일 인가에 대한 정보를 넣어 줍니다.
    /// </summary>
    public void SaveStoryEndState(string _filePath)
    {
        // The key embeds the whole file path, so the same story reached through two different path
        // strings is tracked as two entries.
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(IS_ALREADY_SHOW_STORY, _filePath), "true");
    }
    /// <summary>
    /// 해당 스토리가 재생 되었는가에 대한 여부를 false, true 로 확인할 수 있습니다.
    /// </summary>
    public bool GetStoryEndState(string _filePath)
    {
        string state = Singleton<GameBase>.Instance.dataManager.GetData(string.Format(IS_ALREADY_SHOW_STORY, _filePath), "false");
        return bool.Parse(state);
    }
    #endregion
    #region USE_ILLUST
    /// <summary>
    /// Marks an illustration as opened per script type and key. IsOpenIllust reads the same key and
    /// falls back to false.
    /// </summary>
    public void SaveOpenIllust(CommonDefine.eScriptType _scriptType, string _scriptKey)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(OPEN_ILLUST, _scriptType, _scriptKey), true.ToString());
    }
    public bool IsOpenIllust(CommonDefine.eScriptType _scriptType, string _scriptKey)
    {
        
        return bool.Parse(Singleton<GameBase>.Instance.dataManager.GetData(string.Format(OPEN_ILLUST, _scriptType, _scriptKey), false.ToString()));
    }
    #endregion

    #region miniCut

    /// <summary>
    /// Appends the boy by enum name to a comma list, e.g. empty → "A", then "A,B". No duplicate
    /// check is made, so adding the same boy twice stores it twice and GetHappyEndingBoyList
    /// returns it twice.
    /// </summary>
    public void AddHappyEndingBoy(CommonDefine.eCharacterType _boyType)
    {
        string happyBoyList = Singleton<GameBase>.Instance.dataManager.GetData(HAPPY_ENDING_BOY_ARR, string.Empty);

        if (string.IsNullOrEmpty(happyBoyList))
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(HAPPY_ENDING_BOY_ARR, _boyType.ToString());
            return;
        }
        Singleton<GameBase>.Instance.dataManager.SaveCurData(HAPPY_ENDING_BOY_ARR, string.Format("{0},{1}", happyBoyList, _boyType));
    }

    public void SetCompleteEpisode()
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(IS_COMPLETE_EPISODE, "true");
    }

    public bool IsCompleteEpisode()
    {
        string resultStr = Singleton<GameBase>.Instance.dataManager.GetData(IS_COMPLETE_EPISODE, "false");
        // Convert.ToBoolean on a string accepts "true"/"false" regardless of case, like
        // bool.Parse.
        return System.Convert.ToBoolean(resultStr);
    }

    /// <summary>
    /// Skips indices that are already recorded, then appends. With "2,5" stored, adding "5" changes
    /// nothing and adding "7" saves "2,5,7".
    /// </summary>
    public void AddRecordMinicutIndex(string _index)
    {
        // The null check is needed because GetRecordMinicutIndexList returns null, not an empty
        // list, when nothing is stored.
        if (GetRecordMinicutIndexList() != null && GetRecordMinicutIndexList().Contains(_index.ToString() ) )
        {
            return;
        }

        string recordMinicuts = Singleton<GameBase>.Instance.dataManager.GetData(RECORD_MINICUT_ARR, string.Empty);

        if ( string.IsNullOrEmpty(recordMinicuts) )
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(RECORD_MINICUT_ARR, _index);
            return;
        }

        Singleton<GameBase>.Instance.dataManager.SaveCurData(RECORD_MINICUT_ARR, string.Format("{0},{1}", recordMinicuts, _index));
    }

    /// <summary>
    /// Returns null when nothing is stored. Otherwise it returns every comma-separated entry in
    /// stored order, and both branches below give the same list, e.g. "4" → ["4"] and "4,9" →
    /// ["4","9"].
    /// </summary>
    public List<string> GetRecordMinicutIndexList() 
    {
        string recordMinicuts = Singleton<GameBase>.Instance.dataManager.GetData(RECORD_MINICUT_ARR, string.Empty);

        if (string.IsNullOrEmpty(recordMinicuts))
        {
            return null;
        }
        List<string> result = new List<string>();

        string[] strArr = recordMinicuts.Split(',');

        if ( strArr.Length > 1 )
        {
            for (int i = 0; i < strArr.Length; i++)
            {
                result.Add(strArr[i]);
            }
        }
        else
        {
            result.Add(strArr[0]);
        }

        return result;
    }

    /// <summary>
    /// Stores the empty string, which GetHappyEndingBoyList treats as no list and answers with
    /// null.
    /// </summary>
    public void ResetHappyEndingBoy()
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(HAPPY_ENDING_BOY_ARR, string.Empty);
    }

    /// <summary>
    /// Parses each stored name back to eCharacterType, so an unknown name makes Enum.Parse throw.
    /// Returns null rather than an empty list when nothing is stored.
    /// </summary>
    public List<CommonDefine.eCharacterType> GetHappyEndingBoyList()
    {
        string happyBoyList = Singleton<GameBase>.Instance.dataManager.GetData(HAPPY_ENDING_BOY_ARR, string.Empty);

        if (string.IsNullOrEmpty(happyBoyList))
        {
            return null;
        }

        string[] boysArr = happyBoyList.Split(',');
        List<CommonDefine.eCharacterType> result = new List<CommonDefine.eCharacterType>();
        for (int i = 0; i < boysArr.Length; i++)
        {
            CommonDefine.eCharacterType type = (CommonDefine.eCharacterType)System.Enum.Parse(typeof(CommonDefine.eCharacterType), boysArr[i]);
            result.Add(type);
        }
        return result;
    }

    /// <summary>
    /// Background and BGM choices are stored per script type and story key. The background read
    /// falls back to "bg_1", but the BGM read falls back to an empty string, so BGM callers must
    /// handle there being no file.
    /// </summary>
    public void SaveStoryBGData(CommonDefine.eScriptType _scriptType, string _storyKey, string _filePath)
    {
        string dataKey = string.Format(STORY_BGFILE, _scriptType, _storyKey);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(dataKey, _filePath);
    }

    public string GetStoryBGData(CommonDefine.eScriptType _scriptType, string _storyKey)
    {
        string dataKey = string.Format(STORY_BGFILE, _scriptType, _storyKey);
        return Singleton<GameBase>.Instance.dataManager.GetData(dataKey, "bg_1");
    }

    public void SaveStoryBGMData(CommonDefine.eScriptType _scriptType, string _storyKey, string _filePath)
    {
        string dataKey = string.Format(STORY_BGMFILE, _scriptType, _storyKey);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(dataKey, _filePath);
    }
  
    public string GetStoryBGMData(CommonDefine.eScriptType _scriptType, string _storyKey)
    {
        string dataKey = string.Format(STORY_BGMFILE, _scriptType, _storyKey);
        return Singleton<GameBase>.Instance.dataManager.GetData(dataKey, string.Empty);
    }

    /// <summary>
    /// Reverses SaveConnectingStory's join, e.g. "a,b" → ["a","b"]. Unlike the happy-boy and
    /// minicut getters, an empty store gives an empty list, not null.
    /// </summary>
    public List<string> GetConnectingStoryFilePathList(CommonDefine.eScriptType _scriptType)
    {
        List<string> stringList = new List<string>();
        string dataKey = string.Format(CONNECTING_ENDING_STORY_PATH, _scriptType);
        string filePathList = Singleton<GameBase>.Instance.dataManager.GetData(dataKey, string.Empty);

        if ( string.IsNullOrEmpty(filePathList) )
        {
            return stringList;
        }
        string[] strArr = filePathList.Split(',');
        for (int i = 0; i < strArr.Length; i++)
        {
            stringList.Add(strArr[i]);
        }
        return stringList;
    }

    /// <summary>
    /// Stores "", which GetConnectingStoryFilePathList turns into an empty list.
    /// </summary>
    public void ResetConnectingStoryFile(CommonDefine.eScriptType _scriptType)
    {
        string dataKey = string.Format(CONNECTING_ENDING_STORY_PATH, _scriptType);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(dataKey, string.Empty);
    }

    public void SaveEndingStoryType(CommonDefine.eEndingType _endingType)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(ENDING_STORY_TYPE, _endingType.ToString());
    }
    
    /// <summary>
    /// Empty text gives Undefine without parsing. Any other text must be an eEndingType name.
    /// ResetEndingStoryType writes "Undefine" by name, which parses back to the same value.
    /// </summary>
    public CommonDefine.eEndingType GetEndingStoryType()
    {
        string endingType = Singleton<GameBase>.Instance.dataManager.GetData(ENDING_STORY_TYPE, string.Empty);
        if ( string.IsNullOrEmpty(endingType) )
        {
            return CommonDefine.eEndingType.Undefine;
        }
        
        return (CommonDefine.eEndingType)System.Enum.Parse(typeof(CommonDefine.eEndingType), endingType);
    }
    /// <summary>
    /// /엔딩 인지 확인하는 값을 초기화 해줍니다.
    /// </summary>
    public void ResetEndingStoryType()
    {
        SaveEndingStoryType(CommonDefine.eEndingType.Undefine);
    }

    
    #endregion

    /// <summary>
    /// Returned as unparsed text with "0" as the fallback. ResetCurEpiIndex turns it into a list
    /// index with int.Parse.
    /// </summary>
    public string GetCurEpisodeNum()
    {
        return Singleton<GameBase>.Instance.dataManager.GetData(CUR_EPISODE_STORY_NUM_HEADER, "0");
    }

    public void SetCurEpisodeNum(int _index)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(CUR_EPISODE_STORY_NUM_HEADER, _index.ToString());
    }

    /// <summary>
    /// The key joins type, number and key, e.g. ("Episode","3","k") → "StoryIndex_Episode_3_k".
    /// GetStoryIndex must be given the same three strings to read the value back, and otherwise
    /// falls back to "0".
    /// </summary>
    public void SetStoryIndex(int _index, string _storyType, string _storyNum, string _storyKey)
    {
        string dataKey = string.Format(STORY_INDEX_HEADER, _storyType, _storyNum, _storyKey);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(dataKey, _index.ToString());
    }

    public string GetStoryIndex(string _storyType, string _storyNum, string _storyKey)
    {
        string dataKey = string.Format(STORY_INDEX_HEADER, _storyType, _storyNum, _storyKey);
        return Singleton<GameBase>.Instance.dataManager.GetData(dataKey, "0");
    } 

    /// <summary>
    /// Loads the episode list for the current language and uses the saved episode number as an
    /// index into it, then sets that episode's story index to 0. The saved number must be within
    /// the list's range, or the lookup throws.
    /// </summary>
    public void ResetCurEpiIndex()
    {
        List<StoryInfo> storyInfoList = new List<StoryInfo>();
        storyInfoList = XmlParser.Read<StoryInfo>(string.Format("Datas/{0}/EpisodeStoryInfo", Global_Base.GetLanguageFileString_B()), false, false, false);
        int id = int.Parse(GetCurEpisodeNum());
        SetStoryIndex(0, CommonDefine.eScriptType.Episode.ToString(), storyInfoList[id].StoryNum, storyInfoList[id].StoryKey);
    }
    /// <summary>
    /// Only the episode number returns to 0. Story indices saved by SetStoryIndex stay as they are.
    /// </summary>
    public void ResetEpisodeData()
    {
        SetCurEpisodeNum(0);
    }    

    public string GetStoryGold()
    {
        return Singleton<GameBase>.Instance.dataManager.GetData(GET_STORY_GOLD, "0");
    }

    /// <summary>
    /// Writes under the GET_STORY_GOLD key, so GetStoryGold reads this value back.
    /// </summary>
    public void SaveStoryGold(string _gold)
    {        
        Singleton<GameBase>.Instance.dataManager.SaveCurData(GET_STORY_GOLD, _gold);
    }

    /// <summary>
    /// Resets to "0", the same text GetStoryGold falls back to, so a reset store and an empty one
    /// read alike.
    /// </summary>
    public void ResetStoryGold()
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(GET_STORY_GOLD, "0");
    }

    /// <summary>
    /// Kept in memory and read through curStoryBoy. GetStoryLikePointList credits Undefine
    /// like-point entries to this boy.
    /// </summary>
    CommonDefine.eCharacterType m_CurStoryBoy = CommonDefine.eCharacterType.Undefine;
    public void SetStoryBoy(CommonDefine.eCharacterType _dateBoyType)
    {
        m_CurStoryBoy = _dateBoyType;
    }

    /// <summary>
    /// Writes the flag for one reward slot. With the default false, a three-argument call clears
    /// the flag just as ResetRewardStoryItem does. The LikePoint flag decides whether like points
    /// are still saved and whether the batch bonus is added.
    /// </summary>
    public void SetStoryRewardItem(CommonDefine.eScriptType _scriptType, string _key, CommonDefine.eGoodsType _goodsType, bool _isGetItem = false)
    {
        string isGetItem = string.Format(IS_GET_STORY_REWARD, _scriptType, _key, _goodsType);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(isGetItem, _isGetItem.ToString());
    }

    public bool IsAlreadyGetRewardItem(CommonDefine.eScriptType _scriptType, string _key, CommonDefine.eGoodsType _goodsType)
    {
        string isGetItem = string.Format(IS_GET_STORY_REWARD, _scriptType, _key, _goodsType);
        string val = Singleton<GameBase>.Instance.dataManager.GetData(isGetItem, "false");
        return bool.Parse(val);
    }

    public void ResetRewardStoryItem(CommonDefine.eScriptType _scriptType, string _key, CommonDefine.eGoodsType _goodsType)
    {
        string isGetItem = string.Format(IS_GET_STORY_REWARD, _scriptType, _key, _goodsType);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(isGetItem, "false");
    }


    /// <summary>
    /// Gold per script type and key is stored as text with "0" as the fallback. ResetScriptGold
    /// writes that same "0".
    /// </summary>
    public string GetScriptGold(CommonDefine.eScriptType _scriptType, string _key)
    {
        return Singleton<GameBase>.Instance.dataManager.GetData(string.Format(CUR_SCRIPT_GOLD, _scriptType, _key), "0");
    }

    public void SaveScriptGold(CommonDefine.eScriptType _scriptType, string _key, string _gold)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(CUR_SCRIPT_GOLD, _scriptType, _key), _gold);
    }

    public void ResetScriptGold(CommonDefine.eScriptType _scriptType, string _key)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(CUR_SCRIPT_GOLD, _scriptType, _key), "0");
    }


    /// <summary>
    /// Gacha tickets per script type and key follow the same text pattern as script gold, with "0"
    /// as the fallback.
    /// </summary>
    public string GetScriptGotyaTicket(CommonDefine.eScriptType _scriptType, string _key)
    {
        return Singleton<GameBase>.Instance.dataManager.GetData(string.Format(CUR_SCRIPT_GOTYA_TICKET, _scriptType, _key), "0");
    }
    public string GetScriptAlbumKey(CommonDefine.eScriptType _scriptType, string _key)
    {
        return Singleton<GameBase>.Instance.dataManager.GetData(string.Format(CUR_SCRIPT_ALBUM_KEY, _scriptType, _key), "0");

    }
    public void SaveScriptAlbumKey(CommonDefine.eScriptType _scriptType, string _key)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(CUR_SCRIPT_ALBUM_KEY, _scriptType, _key), "0");

    }

    /// <summary>
    /// Logs the value with its script type and key, then stores it as given.
    /// </summary>
    public void SaveScriptGotyaTicket(CommonDefine.eScriptType _scriptType, string _key, string _value)
    {
        Debug.LogFormat("=============saveScriptGotyaTicket : {0}\t/\t _scriptType  : {1}\t/\tkey :{2}", _value, _scriptType,_key);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(CUR_SCRIPT_GOTYA_TICKET, _scriptType, _key), _value);
    }
    public void ResetScriptGotyaTicket(CommonDefine.eScriptType _scriptType, string _key)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(CUR_SCRIPT_GOTYA_TICKET, _scriptType, _key), "0");
    }

    /// <summary>
    /// Running like-point totals per boy, shared by every SaveStoryLikePoint call. It is not keyed
    /// by story, so totals carry into the next story's saved lists until ResetStoryLikePoint clears
    /// it.
    /// </summary>
    public Dictionary<CommonDefine.eCharacterType, int> boyLikePointDic = new Dictionary<CommonDefine.eCharacterType, int>();
    /// <summary>
    /// Reads the value and boy lists written by SaveStoryLikePoint and pairs them by position.
    /// While the LikePoint reward for this script and key is not taken, each value gets the scene
    /// manager's batch like point added. Example: stored "3,0" and "A,B" with batch 2 gives A=5 and
    /// B=2, and once the reward is taken only A=3 is returned. After ResetStoryLikePoint the stored
    /// "0"/"Undefine" give an empty result unless the batch adds points.
    /// </summary>
    public List<LikePointInfo> GetStoryLikePointList(CommonDefine.eScriptType _scriptType, string _key)
    {
        List<LikePointInfo> result = new List<LikePointInfo>();
        string likePointData = Singleton<GameBase>.Instance.dataManager.GetData(string.Format(GET_STORY_LIKE_POINT, _scriptType, _key), "0");
        string likePointBoyData = Singleton<GameBase>.Instance.dataManager.GetData(string.Format(GET_STORY_LIKE_POINT_BOY, _scriptType, _key), "Undefine");

        Debug.Log("==============likePointData : " + likePointData);
        Debug.Log("==============likePointBoyData : " + likePointBoyData);

        string[] pointArr = likePointData.Split(',');
        string[] typeArr = likePointBoyData.Split(',');

        for ( int i = 0; i < pointArr.Length; i++ )
        {
            int count = int.Parse(pointArr[i]);
            if ( !Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem(_scriptType, _key, CommonDefine.eGoodsType.LikePoint) )
            {
                count +=  StorySceneManager.Instance.GetCurScriptBatchLikePoint(Singleton<GameBase>.Instance.dataManager.storyData.curScriptType());
            }

            pointArr[i] = count.ToString();
            // Only a total of exactly zero is dropped. Negative totals are kept.
            if ( pointArr[i].Equals("0") )
            {
                continue;
            }

            LikePointInfo info = new LikePointInfo();
            info.characterType = (CommonDefine.eCharacterType)System.Enum.Parse(typeof(CommonDefine.eCharacterType), typeArr[i]);
            // Undefine entries, such as the reset default, are credited to the boy currently in
            // the story.
            info.characterType = (!info.characterType.Equals(CommonDefine.eCharacterType.Undefine)) ? info.characterType : Singleton<GameBase>.Instance.dataManager.storyData.curStoryBoy;
            info.likePoint = Convert.ToInt32(pointArr[i]);
            result.Add(info);
        }


        return result;

    }

    
    /// <summary>
    /// Ignored once the LikePoint reward for this script and key is taken, unless _isPlusForce is
    /// set. Otherwise the points are added to boyLikePointDic and both lists are rebuilt from the
    /// whole dictionary in one enumeration, so values and boys stay index-aligned. Example: empty,
    /// then (A,"3") → "3"/"A", then (A,"2") → "5"/"A", then (B,"4") → "5,4"/"A,B".
    /// </summary>
    public void SaveStoryLikePoint(CommonDefine.eCharacterType _boyType, string _likePoint, CommonDefine.eScriptType _scriptType, string _storyKey, bool _isPlusForce)
    {
        Debug.Log("========SaveStoryLikePointSaveStoryLikePointSaveStoryLikePointSaveStoryLikePoint    _boyType : " + _boyType);
        if (Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem(_scriptType, _storyKey, CommonDefine.eGoodsType.LikePoint) && !_isPlusForce)
        {
            return;
        }


        if ( boyLikePointDic.ContainsKey(_boyType) )
        {
            boyLikePointDic[_boyType] += Convert.ToInt32(_likePoint);
        }
        else
        {
            boyLikePointDic.Add(_boyType, Convert.ToInt32(_likePoint));
        }


        StringBuilder sb = new StringBuilder();
        StringBuilder sb2 = new StringBuilder();
        StringBuilder sbScript = new StringBuilder();
        int count = 0;
        foreach (KeyValuePair<CommonDefine.eCharacterType, int> item in boyLikePointDic)
        {
            sb.Append(item.Value);
            sb2.Append(item.Key);

            // Commas go only between entries, never after the last one, to match the Split(',') in
            // GetStoryLikePointList.
            if (count != boyLikePointDic.Count - 1)
            {
                sb.Append(',');
                sb2.Append(',');
            }
            count++;
        }

        Debug.Log("==============================point : " + sb.ToString());
        Debug.Log("==============================boySB : " + sb2.ToString());
        Debug.LogFormat("_scriptType : {0} _storyKey :{1} ", _scriptType, _storyKey);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(GET_STORY_LIKE_POINT, _scriptType, _storyKey), sb.ToString());
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(GET_STORY_LIKE_POINT_BOY, _scriptType, _storyKey), sb2.ToString());
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(GET_STORY_LIKE_POINT_SCRIPT, _scriptType, _storyKey), _scriptType.ToString());

    }

    /// <summary>
    /// Writes the same fallbacks GetStoryLikePointList uses and empties the in-memory totals, so
    /// the next SaveStoryLikePoint starts from zero.
    /// </summary>
    public void ResetStoryLikePoint(CommonDefine.eScriptType _scriptType, string _key)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(GET_STORY_LIKE_POINT, _scriptType, _key), "0");
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(GET_STORY_LIKE_POINT_BOY, _scriptType, _key), "Undefine");
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(GET_STORY_LIKE_POINT_SCRIPT, _scriptType, _key), "Undefine");
        this.boyLikePointDic.Clear();
    }

    /// <summary>
    /// The property always hands out this one instance, and SetStoryResourceData changes its fields
    /// in place, so any holder of the reference sees the latest values.
    /// </summary>
    StoryResourceData m_StoryResourceData = new StoryResourceData();
    public StoryResourceData storyResourceData
    {
        get
        {
            return m_StoryResourceData;
        }
    } 

    /// <summary>
    /// The gold-selection purchase flag is keyed by script type and story number. This method only
    /// ever writes "true", and the read falls back to false.
    /// </summary>
    public void SaveBuyGoldSelectionInfo(CommonDefine.eScriptType _scriptType, string _storyNum)
    {
        string key = string.Format(IS_BUY_GOLD_SELECTION, _scriptType, _storyNum);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(key, "true");
    }

    public bool IsBuyGoldSelectionInfo(CommonDefine.eScriptType _scriptType, string _storyNum)
    {
        string key = string.Format(IS_BUY_GOLD_SELECTION, _scriptType, _storyNum);
        string val = Singleton<GameBase>.Instance.dataManager.GetData(key, "false");
        return System.Convert.ToBoolean(val);
    }

    /// <summary>
    /// fileName is the last '/'-separated segment of the path, e.g. "a/b/c" → "c". A path with no
    /// '/' is kept whole.
    /// </summary>
    public void SetStoryResourceData(CommonDefine.eScriptType _scriptType, string _filePath, CommonDefine.eStoryInfoType _storyInfoType, StoryInfo _storyInfo)
    {
        m_StoryResourceData.scriptType = _scriptType;
        m_StoryResourceData.loadFilePath = _filePath;

        string[] pathArr = _filePath.Split('/');
        m_StoryResourceData.fileName = pathArr[pathArr.Length - 1];
        
        m_StoryResourceData.storyInfoType = _storyInfoType;
        m_StoryResourceData.storyInfo = _storyInfo;
    }

    /// <summary>
    /// Parses the StoryType text of the StoryInfo last passed to SetStoryResourceData, so that call
    /// must come first, and StoryType must be an eScriptType name.
    /// </summary>
    public CommonDefine.eScriptType curScriptType()
    {
        return (CommonDefine.eScriptType)System.Enum.Parse(typeof(CommonDefine.eScriptType), m_StoryResourceData.storyInfo.StoryType);
    }

    private string m_CurKeyStoryInfo;
    public string curKeyStoryInfo
    {
        get
        {
            return m_CurKeyStoryInfo;
        }
        set
        {
            m_CurKeyStoryInfo = value;
        }
    }

    /// <summary>
    /// Single-path variant that stores one connecting file per script type and story key under
    /// CONNECTING_STORY. It is kept apart from the comma list written by the other
    /// SaveConnectingStory overload.
    /// </summary>
    public void SaveConnectingStory(string _filePath, CommonDefine.eScriptType _scriptType, string _storyKey)
    {
        string key = string.Format(CONNECTING_STORY, _scriptType, _storyKey);
        Singleton<GameBase>.Instance.dataManager.SaveCurData(key, _filePath);
    }

    public string GetConnectingStory(CommonDefine.eScriptType _scriptType, string _storyKey)
    {

        string key = string.Format(CONNECTING_STORY, _scriptType, _storyKey);
        return Singleton<GameBase>.Instance.dataManager.GetData(key, string.Empty);
    }

    /// <summary>
    /// Writes the empty string, which is also what GetConnectingStory returns when nothing was ever
    /// saved.
    /// </summary>
    public void ResetConnectingStory(CommonDefine.eScriptType _scriptType, string _storyKey)
    {
        SaveConnectingStory(string.Empty, _scriptType, _storyKey);
    }
}

/// <summary>
/// Plain holder of character settings kept as strings, each starting empty.
/// </summary>
public class CharacterInfoData
{
    public string nameKey = string.Empty;
    public string maxLikeValue = string.Empty;
    public string ageKey = string.Empty;
    public string BGM = string.Empty;
    public string HintAdjust = string.Empty;
}
