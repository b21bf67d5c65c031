using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Scene controller of Scene_Story: plays the story that storyData.storyResourceData names page by
/// page, hands each page to the story managers, and at the end grants the story's points and goes
/// back to storyData.backScene.
/// </summary>
public class StorySceneManager : RSceneController
{
    /// <summary>
    /// Connecting story paths from the script data are relative to this folder: {0} path, {1}
    /// language folder.
    /// </summary>
    private const string CONNECTING_STORY_PATH = "Datas/{1}/ConnectingStoryData/{0}";
    private const string EPISODE_INFO_PATH = "Datas/{0}/EpisodeStoryInfo";
    private const string REWARD_GOTYA_TICKET_VALUE = "1";

    private static StorySceneManager _instance;
    public static StorySceneManager Instance
    {
        get { return _instance; }
    }

    //==============Story Managers=============
    public StoryDataManager storyDataMng;
    public StoryScriptManager scriptMng;
    public StoryObjectManager objectMng;
    public StorySelectionManager selectionMng;
    public StoryMessageManager messageMng;
    public StoryPhoneUIController phoneStateCtrl;
    public StoryCharacterManager characterMng;
    public StorySoundManager soundMng;
    public StoryCoverManager coverMng;
    public StoryEndObjectManager endObjMng;
    public EpisodeSaveInfoManager episodeSaveInfoMng;
    public StoryTopBarManager topBarMng;

    //==============Scene Objects==============
    public Collider2D nextPageCollider;
    public UI2DSprite storyBG;

    /// <summary>
    /// Opens when the last story of the ending list is done and a boy reached his happy ending.
    /// </summary>
    public StoryEndingSelectPop endingSelectPop;

    /// <summary>
    /// Like points added to every boy of a story of the matching script type (parallel arrays).
    /// </summary>
    public CommonDefine.eScriptType[] batchLikePointTypes = new CommonDefine.eScriptType[0];
    public int[] batchLikePoints = new int[0];

    private bool m_IsOnCoverPage;
    private bool m_IsEndStory;
    private bool m_IsCompleteEndingList;
    private string m_BGMFile = string.Empty;
    private string m_CurBGName = string.Empty;
    private string m_ConnectingStoryPath = string.Empty;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The story begins once every object of the scene is awake and enabled.
    /// </summary>
    void Start()
    {
        InitStory();
    }

    public bool isOnCoverPage
    {
        get { return m_IsOnCoverPage; }
        set { m_IsOnCoverPage = value; }
    }

    /// <summary>
    /// Empty until a page sets it; then the track saved for this story is returned.
    /// </summary>
    public string BGMFile
    {
        get
        {
            if (string.IsNullOrEmpty(m_BGMFile))
            {
                return GetStoryData().GetStoryBGMData(GetCurScriptType(), GetCurStoryInfo().StoryNum);
            }
            return m_BGMFile;
        }
        set
        {
            m_BGMFile = value;
            if (!string.IsNullOrEmpty(value))
            {
                GetStoryData().SaveStoryBGMData(GetCurScriptType(), GetCurStoryInfo().StoryNum, value);
            }
        }
    }

    //==============Start=============
    private void InitStory()
    {
        StoryData storyData = GetStoryData();
        StoryInfo storyInfo = GetCurStoryInfo();

        m_IsEndStory = false;
        m_ConnectingStoryPath = string.Empty;
        storyData.curStoryType = storyData.storyResourceData.scriptType;
        storyData.ResetBatchUseState();
        LoadSavedLikePoints(storyData, storyInfo.StoryKey);

        // Resumes at the saved page of this story.
        storyDataMng.InitStorySceneInfo(false);

        topBarMng.SetTopBar(storyInfo.Title);
        SetNextPageColliderEnable(false);

        // The cover reads its settings on enable, so SetCover comes first; closing it calls
        // SetStoryStart.
        isOnCoverPage = true;
        coverMng.SetCover(storyInfo);
        coverMng.gameObject.SetActive(true);
    }

    /// <summary>
    /// The like points picked so far in this story (saved as parallel lists) are the totals that
    /// later picks add to, so a resumed story keeps them.
    /// </summary>
    private void LoadSavedLikePoints(StoryData _storyData, string _storyKey)
    {
        CommonDefine.eScriptType scriptType = _storyData.storyResourceData.scriptType;
        string[] points = Singleton<GameBase>.Instance.dataManager.GetData(string.Format(StoryData.GET_STORY_LIKE_POINT, scriptType, _storyKey), "0").Split(',');
        string[] boys = Singleton<GameBase>.Instance.dataManager.GetData(string.Format(StoryData.GET_STORY_LIKE_POINT_BOY, scriptType, _storyKey), "Undefine").Split(',');

        _storyData.boyLikePointDic.Clear();
        for (int i = 0; i < points.Length && i < boys.Length; i++)
        {
            CommonDefine.eCharacterType boy = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), boys[i]);
            if (!boy.Equals(CommonDefine.eCharacterType.Undefine))
            {
                _storyData.boyLikePointDic[boy] = Convert.ToInt32(points[i]);
            }
        }
    }

    public void SetStoryStart()
    {
        OnNextEpisodePageBtn(true, storyDataMng.curPageIndex);

        // A resumed page without its own track plays the one saved for the story.
        if (string.IsNullOrEmpty(storyDataMng.CurScriptData.BGMFileName) && !string.IsNullOrEmpty(BGMFile))
        {
            soundMng.SetBGM(BGMFile, false);
        }
    }

    //==============Pages=============
    public void OnNextEpisodePageBtn()
    {
        OnNextEpisodePageBtn(false, -1);
    }

    public void OnNextEpisodePageBtn(bool _isCurPage)
    {
        OnNextEpisodePageBtn(_isCurPage, -1);
    }

    /// <summary>
    /// _isCurPage shows the current page again instead of the next one; _pageIndex 0 or more jumps to
    /// that page, -1 follows on.
    /// </summary>
    public void OnNextEpisodePageBtn(bool _isCurPage, int _pageIndex)
    {
        if (m_IsEndStory)
        {
            return;
        }

        if (!_isCurPage)
        {
            // A connecting story chosen on this page continues at once.
            if (!string.IsNullOrEmpty(m_ConnectingStoryPath))
            {
                StartConnectingStory();
                return;
            }

            if (_pageIndex < 0 && storyDataMng.IsEndStory(storyDataMng.curPageIndex))
            {
                OnEndScript();
                return;
            }
        }

        int pageIndex = _pageIndex;
        if (pageIndex < 0)
        {
            pageIndex = _isCurPage ? storyDataMng.curPageIndex : storyDataMng.curPageIndex + 1;
        }
        SetPage(pageIndex);
    }

    private void SetPage(int _pageIndex)
    {
        // Every page starts tappable; objects that hold the page turn it off.
        SetNextPageColliderEnable(true);

        storyDataMng.curPageIndex = _pageIndex;
        if (storyDataMng.CheckAndSaveCurIndexData())
        {
            storyDataMng.SaveCurStoryPageIndex(_pageIndex);
        }

        ScriptData scriptData = storyDataMng.CurScriptData;

        episodeSaveInfoMng.CheckAndSaveCurIndexData(scriptData);
        SetBG(episodeSaveInfoMng.BGFile);

        // Script, message, phone and selection roots hide unless the page uses their types.
        if (EventManager.EVENT_CHANGE_OBJTYPE != null)
        {
            EventManager.EVENT_CHANGE_OBJTYPE(GetSplitString(scriptData.CurStoryObjType));
        }

        // Objects first: they set the scar and band flags the boy reads.
        bool isShowCharacter = objectMng.SetObject(scriptData);
        SetCharacter(scriptData, isShowCharacter);

        if (!string.IsNullOrEmpty(scriptData.BGMFileName))
        {
            soundMng.SetBGM(scriptData.BGMFileName, false);
        }
        if (!string.IsNullOrEmpty(scriptData.FxSoundType))
        {
            soundMng.SetFX(scriptData.FxSoundType);
        }
    }

    private void SetCharacter(ScriptData _scriptData, bool _isShow)
    {
        if (!_isShow || string.IsNullOrEmpty(_scriptData.CharacterType))
        {
            characterMng.SetCharacterVisible(false);
            return;
        }

        // The prologue shows the boys in their forced looks.
        bool isChangeLookForce = GetCurScriptType().Equals(CommonDefine.eScriptType.Prologue);

        characterMng.SetCharacterVisible(true);
        characterMng.SetCharacter(_scriptData.CharacterType, _scriptData.ShowEffectType, _scriptData.EmotionType,
            _scriptData.LookType, _scriptData.PoseType, _scriptData.DefaultAcc, isChangeLookForce);
    }

    private void SetBG(string _bgName)
    {
        if (string.IsNullOrEmpty(_bgName) || _bgName.Equals(m_CurBGName))
        {
            return;
        }
        m_CurBGName = _bgName;
        Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(storyBG, _bgName, BundleManager.BundleName.bg, false);
    }

    private void StartConnectingStory()
    {
        StoryResourceData resourceData = GetStoryData().storyResourceData;
        GetStoryData().SetStoryResourceData(resourceData.scriptType, m_ConnectingStoryPath, resourceData.storyInfoType, resourceData.storyInfo);
        m_ConnectingStoryPath = string.Empty;

        storyDataMng.InitStorySceneInfo(true);
        SetPage(0);
    }

    /// <summary>
    /// The last page is done: the end objects are queued and the story ends when they close.
    /// </summary>
    private void OnEndScript()
    {
        m_IsEndStory = true;
        SetNextPageColliderEnable(false);
        endObjMng.CheckAndCreateLastObject();
    }

    public void SetNextPageColliderEnable(bool _isEnable)
    {
        nextPageCollider.enabled = _isEnable;
    }

    public void SetTopGroupVisible(bool _isVisible)
    {
        topBarMng.gameObject.SetActive(_isVisible);
    }

    //==============Story Data=============
    public StoryInfo GetCurStoryInfo()
    {
        return GetStoryData().storyResourceData.storyInfo;
    }

    public CommonDefine.eScriptType GetCurScriptType()
    {
        return GetStoryData().storyResourceData.scriptType;
    }

    /// <summary>
    /// The page before the current one (the first page for the first).
    /// </summary>
    public ScriptData GetPrevScriptData()
    {
        return storyDataMng.GetScriptDataByIndex(Math.Max(0, storyDataMng.curPageIndex - 1));
    }

    /// <summary>
    /// The current page's non-empty Script_1..3, in the order selections number them.
    /// </summary>
    public List<string> GetCurScriptList()
    {
        ScriptData scriptData = storyDataMng.CurScriptData;
        List<string> result = new List<string>();
        if (!string.IsNullOrEmpty(scriptData.Script_1))
        {
            result.Add(scriptData.Script_1);
        }
        if (!string.IsNullOrEmpty(scriptData.Script_2))
        {
            result.Add(scriptData.Script_2);
        }
        if (!string.IsNullOrEmpty(scriptData.Script_3))
        {
            result.Add(scriptData.Script_3);
        }
        return result;
    }

    public string[] GetSplitString(string _string)
    {
        return _string.Split(',');
    }

    public string GetRewardGotyaTicketCount()
    {
        return REWARD_GOTYA_TICKET_VALUE;
    }

    /// <summary>
    /// 0 once the batch is turned off for this story (a lost competition).
    /// </summary>
    public int GetCurScriptBatchLikePoint(CommonDefine.eScriptType _scriptType)
    {
        if (!GetStoryData().isUseBatchLikePoint)
        {
            return 0;
        }
        for (int i = 0; i < batchLikePointTypes.Length; i++)
        {
            if (batchLikePointTypes[i].Equals(_scriptType))
            {
                return batchLikePoints[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Saves the connecting story of this story and plays it from the next page turn.
    /// </summary>
    public void SaveConnectingStory(string _filePath)
    {
        m_ConnectingStoryPath = string.Format(CONNECTING_STORY_PATH, _filePath, Global_Base.GetLanguageFileString_B());
        GetStoryData().SaveConnectingStory(m_ConnectingStoryPath, GetCurScriptType(), GetCurStoryInfo().StoryKey);
    }

    //==============End=============
    /// <summary>
    /// Grants what the story saved: like points to each boy's attraction (normal dates capped as the
    /// like point object shows), gold and gotya tickets.
    /// </summary>
    public void DoUpdateStoryPoint()
    {
        StoryData storyData = GetStoryData();
        CommonDefine.eScriptType scriptType = GetCurScriptType();
        string storyKey = GetCurStoryInfo().StoryKey;

        bool isAlreadyGetLikePoint = storyData.IsAlreadyGetRewardItem(scriptType, storyKey, CommonDefine.eGoodsType.LikePoint);
        bool isNormalDate = scriptType.Equals(CommonDefine.eScriptType.NormalDate_1) || scriptType.Equals(CommonDefine.eScriptType.NormalDate_2);
        List<LikePointInfo> pointList = storyData.GetStoryLikePointList(scriptType, storyKey);
        for (int i = 0; i < pointList.Count; i++)
        {
            int point = pointList[i].likePoint;
            if (isNormalDate)
            {
                point = Math.Min(point, isAlreadyGetLikePoint ? 20 : 30);
            }
            Singleton<GameBase>.Instance.dataManager.characterData.SaveCharacterAttractive(pointList[i].characterType, point);
        }
        storyData.SetStoryRewardItem(scriptType, storyKey, CommonDefine.eGoodsType.LikePoint, true);
        storyData.ResetStoryLikePoint(scriptType, storyKey);

        string gold = storyData.GetScriptGold(scriptType, storyKey);
        if (Convert.ToInt32(gold) > 0)
        {
            Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, gold);
            storyData.SetStoryRewardItem(scriptType, storyKey, CommonDefine.eGoodsType.Gold, true);
            storyData.ResetScriptGold(scriptType, storyKey);
        }

        string ticket = storyData.GetScriptGotyaTicket(scriptType, storyKey);
        if (Convert.ToInt32(ticket) > 0)
        {
            Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.GotyaTicket, ticket);
            storyData.SetStoryRewardItem(scriptType, storyKey, CommonDefine.eGoodsType.GotyaTicket, true);
            storyData.ResetScriptGotyaTicket(scriptType, storyKey);
        }
    }

    /// <summary>
    /// Runs once at every story end: the story restarts from its first page and own file, an
    /// episode moves the episode number on, the last ending of the list completes the ending.
    /// Replays (isShowEndingStoryForce) change no progress.
    /// </summary>
    public void InitForNexStory()
    {
        StoryData storyData = GetStoryData();
        StoryResourceData resourceData = storyData.storyResourceData;
        StoryInfo storyInfo = GetCurStoryInfo();
        bool isReplay = storyData.isShowEndingStoryForce;

        storyData.SetStoryIndex(0, storyInfo.StoryType, storyInfo.StoryNum, storyInfo.StoryKey);
        storyData.ResetConnectingStory(resourceData.scriptType, storyInfo.StoryKey);
        storyData.ResetBatchUseState();
        storyData.isShowEndingStoryForce = false;
        storyData.isShowEndingToast = false;

        Singleton<GameBase>.Instance.dataManager.UIdata.isShowMidAD = Convert.ToBoolean(storyInfo.IsShowMidAD);

        if (isReplay)
        {
            return;
        }

        if (resourceData.storyInfoType.Equals(CommonDefine.eStoryInfoType.EpisodeStoryInfo))
        {
            int nextEpisodeNum = Convert.ToInt32(storyData.GetCurEpisodeNum()) + 1;
            storyData.SetCurEpisodeNum(nextEpisodeNum);

            List<StoryInfo> episodeList = XmlParser.Read<StoryInfo>(string.Format(EPISODE_INFO_PATH, Global_Base.GetLanguageFileString_B()), false, false, false);
            if (nextEpisodeNum >= episodeList.Count)
            {
                storyData.SetCompleteEpisode();
            }
        }
        else if (resourceData.scriptType.Equals(CommonDefine.eScriptType.Ending))
        {
            // The ending list is played from its front, so the finished one is removed.
            List<string> endingList = storyData.GetConnectingStoryFilePathList(CommonDefine.eScriptType.Ending);
            if (endingList.Count > 0)
            {
                endingList.RemoveAt(0);
            }
            storyData.SaveConnectingStory(endingList, CommonDefine.eScriptType.Ending, storyInfo.StoryKey);

            if (endingList.Count <= 0)
            {
                storyData.isCompleteEnding = true;
                storyData.isShowEndingToast = true;
                m_IsCompleteEndingList = true;
            }
        }
        else if (resourceData.scriptType.Equals(CommonDefine.eScriptType.HappyEnding)
            || resourceData.scriptType.Equals(CommonDefine.eScriptType.NormalEnding))
        {
            storyData.isCompleteEnding = true;
        }
    }

    /// <summary>
    /// false only stops the story (the caller changes the scene); true goes back to
    /// storyData.backScene. After the last story of the ending list, the happy ending boys are
    /// offered for choice (the choice plays its ending); with none, the normal ending is saved for
    /// the wait room to play.
    /// </summary>
    public void EndStory(bool _isGoBackScene)
    {
        m_IsEndStory = true;
        SetNextPageColliderEnable(false);

        if (_isGoBackScene && m_IsCompleteEndingList)
        {
            m_IsCompleteEndingList = false;
            if (GetStoryData().GetHappyEndingBoyList() != null)
            {
                Singleton<GameBase>.Instance.popupManager.OpenPopupForce(endingSelectPop);
                return;
            }
            GetStoryData().SaveEndingStoryType(CommonDefine.eEndingType.Normal);
        }

        if (_isGoBackScene)
        {
            Singleton<GameBase>.Instance.sceneManager.OnChangeScene(GetStoryData().backScene, true);
        }
    }

    private StoryData GetStoryData()
    {
        return Singleton<GameBase>.Instance.dataManager.storyData;
    }
}
