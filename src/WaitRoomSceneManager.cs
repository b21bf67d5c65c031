/*
 * Runs the wait room scene. On enable it shows a pending mid ad and the ending toast. Its buttons
 * open popups from the scene popup list by eWaitRoomPopType index, or switch scenes. Starting an
 * episode loads the current episode's story. Once the episode number reaches the row count of
 * EpisodeStoryInfo, it goes to an ending instead: a chosen ending type, else the first connecting
 * ending story, else the StoryEndingDissuadePop popup. Each story path fills storyData's resource
 * data and back scene before changing to the story scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WaitRoomSceneManager : RSceneController {

	/// <summary>
	/// Slots are filled as {0} story type, {1} story number and {2} language string.
	/// </summary>
	private const string EPISODE_FILE_PATH = "Datas/{2}/Episode/{0}_{1}";
	/// <summary>
	/// Slots are filled as {0} ending file name and {1} language string.
	/// </summary>
	private const string STORY_FILE_PATH = "Datas/{1}/ConnectingStoryData/EndingData/{0}";
	private const string HAPPY_ENDING_FILE = "HappyEnding_{0}";
	private const string NORMAL_ENDING_FILE = "NormalEnding";

	public WaitRoomEndingAlertToastPop endingAlertToast;
	private static WaitRoomSceneManager _instance;
    public ScenePopupManager scenePopMng;
    public InviteBoyManager inviteBoyMng;
    public WaitPlaceManager waitRoomManager;
    public DecoSlider decoSlider;
    public OutSideContents outSideContents;
    public MyRoomCheckToastAlert toastMng;
    public PackagePop packagePop;
    public MyRoomContents myRoomContents;
    public bool isCompleteEpisode;
    private bool m_IsShowAD;





    /**
	 * @class eWaitRoomPopType
	 * @brief 팝업의 종류
	*/
    public enum eWaitRoomPopType
    {
        /// <summary>
        /// Each member's position is the index into scenePopMng.m_CurScenePopup, so reordering or
        /// inserting members changes which popup each button opens.
        /// </summary>
        InvitePop,
        AttractionPop,
        BuyHintPop,
        SpecialAttendPop,
        SepecialAttendPrizePop,
        HisRoomPop,
        SpecialRewardPop,
        StoryEndingDissuadePop,
        DailyAttendancePop,
        PackagePop,
        OneWeekEventPop,
        EverydayPKPop,
        InviteTicketUsePop,
        /// <summary>
        /// Kept last, so adding a popup before it keeps the indices of the earlier members
        /// unchanged.
        /// </summary>
        Undefine
    }


    /// <summary>
    /// Resolved lazily: this manager if one is present, otherwise a component added to a GameObject
    /// named after the type, which is found or created.
    /// </summary>
    public static WaitRoomSceneManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = (WaitRoomSceneManager)FindObjectOfType(typeof(WaitRoomSceneManager));
				if (_instance == null) 
				{
					string instanceName = typeof(WaitRoomSceneManager).ToString();
					GameObject instanceGo = GameObject.Find (instanceName);
					if(instanceGo == null)
					{
						instanceGo = new GameObject(instanceName);
						instanceGo.name = instanceName;
					}

					// This runs only when no WaitRoomSceneManager was found, so it adds one to the
					// found or newly created object.
					_instance = instanceGo.AddComponent<WaitRoomSceneManager> ();
				}
			}
			
			return _instance;
		}
	}

	public override void SceneEnable()
	{
		base.SceneEnable ();
		
		// The mid ad check runs before the ending toast and the toast manager start.
		CheckMidAD();
		CheckAlertToast();

        toastMng.DoCheckStart();
	}

	void CheckMidAD()
	{
		if( Singleton<GameBase>.Instance.dataManager.UIdata.isShowMidAD )
		{
			BC21ADLib.ReqADMid(BC21ADLib.AniType.none);
			// The flag is cleared after the request, so one set flag gives one mid ad.
			Singleton<GameBase>.Instance.dataManager.UIdata.isShowMidAD = false;

		}
	}

	void CheckAlertToast()
	{
		// A forced ending open skips the toast for this enable only, because the flag is cleared
		// in the else branch.
		if(!Singleton<GameBase>.Instance.dataManager.UIdata.isEndingStoryOpenForce)
		{
			if(Singleton<GameBase>.Instance.dataManager.storyData.isShowEndingToast)
			{
				endingAlertToast = Instantiate(endingAlertToast) as WaitRoomEndingAlertToastPop;
				// The toast goes under the shared popup root with the local origin and unit scale.
				endingAlertToast.transform.parent = Singleton<GameBase>.Instance.popupRoot.transform;
				endingAlertToast.transform.localPosition = Vector3.zero;
				endingAlertToast.transform.localScale = Vector3.one;
			}
		}
		else
		{
			Singleton<GameBase>.Instance.dataManager.UIdata.isEndingStoryOpenForce = false;
		}
	}

    public bool IsCompleteEpisode()
    {
        List<StoryInfo> xmlDatas = new List<StoryInfo>();
        // Reads the episode table again on each call.
        xmlDatas = XmlParser.Read<StoryInfo>( string.Format("Datas/{0}/EpisodeStoryInfo",Global_Base.GetLanguageFileString_B()), false, false, false );
        int curEpNum = Convert.ToInt32(Singleton<GameBase>.Instance.dataManager.storyData.GetCurEpisodeNum());
        // Row indices run from 0, so with 10 rows, episode numbers 0 to 9 still have a story and
        // 10 or more counts as complete.
        if( curEpNum >= xmlDatas.Count)
            return true;
        return false;
    }

	public bool isShowAD
	{
		set{ m_IsShowAD = value; }
		get{ return m_IsShowAD; }
	}

    public void OnStartEpisodeBtn()
    {
            if( IsCompleteEpisode() )
            {
                OnShowEnding();
                return;
            }

            SetEpisodeStory();
    }

    /**
     * @brief 결말을 보는 부분
    */
    void OnShowEnding()
    {
        CommonDefine.eEndingType type = Singleton<GameBase>.Instance.dataManager.storyData.GetEndingStoryType();

        // A recorded ending boy becomes the story boy before either ending route runs.
        if( !Singleton<GameBase>.Instance.dataManager.storyData.endingBoy.Equals(CommonDefine.eCharacterType.Undefine) )
            Singleton<GameBase>.Instance.dataManager.storyData.SetStoryBoy(Singleton<GameBase>.Instance.dataManager.storyData.endingBoy);

        // 행복 엔딩이 있으면 그 쪽으로 보낸다
        if (!type.Equals(CommonDefine.eEndingType.Undefine))
        {
            // A defined ending type takes priority over the connecting ending stories.
            ShowSelectEnding(type);
            return;
        }

		List<string> resultList = Singleton<GameBase>.Instance.dataManager.storyData.GetConnectingStoryFilePathList( CommonDefine.eScriptType.Ending );
        // Only the first connecting ending path and the first row of EndingStoryInfo are used.
        if(resultList.Count > 0)
        {
            // Ending Story를 실행한다 1개만 실행한다
			List<StoryInfo> datas = XmlParser.Read<StoryInfo>( string.Format("Datas/{0}/StoryData/EndingStoryInfo",Global_Base.GetLanguageFileString_B()), false, false, false );

            // ending data setting
            Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData( CommonDefine.eScriptType.Ending, string.Format("Datas/{1}/ConnectingStoryData/{0}", resultList[ 0 ], Global_Base.GetLanguageFileString_B()),
                                                                    CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, datas[0] );
            // Tells the story scene which scene to return to.
            Singleton<GameBase>.Instance.dataManager.storyData.backScene = this.curSceneType;                       
			// Clears the forced-ending flag before leaving the scene.
			Singleton<GameBase>.Instance.dataManager.storyData.isShowEndingStoryForce = false;
            Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Story, true);
        }
        else
        {
            // With no connecting ending available, the dissuade popup opens instead of a story.
            Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.StoryEndingDissuadePop], false);
        }
    }

	/// <summary>
	/// 선택시의 엔딩 스토리가 있다면 보여다준다
	/// </summary>
	/// <param name="_endingType">Ending type.</param>
	private void ShowSelectEnding( CommonDefine.eEndingType _endingType )
	{
		// 엔딩 이름
		string fileName = string.Empty;

		// Ending 파일 Name
		fileName = _endingType.Equals( CommonDefine.eEndingType.Normal ) ? NORMAL_ENDING_FILE : string.Format( HAPPY_ENDING_FILE, _endingType.ToString() );

		// Ending File Path
		string filePath = string.Format( STORY_FILE_PATH, fileName, Global_Base.GetLanguageFileString_B() );

		// Ending Data
		List<StoryInfo> datas = XmlParser.Read<StoryInfo>( string.Format("Datas/{0}/StoryData/SelectEndingStoryInfo",Global_Base.GetLanguageFileString_B()), false, false, false );
		// The ending type's numeric value indexes SelectEndingStoryInfo directly, so its rows must
		// follow eEndingType order. Normal loads NORMAL_ENDING_FILE; any other type loads
		// HAPPY_ENDING_FILE with the type name, such as HappyEnding_ plus the name.
		StoryInfo storyInfo = datas[ (int)_endingType ];

		// Ending Type
		CommonDefine.eScriptType storyType = ( CommonDefine.eScriptType )Enum.Parse( typeof( CommonDefine.eScriptType ), storyInfo.StoryType );

		// ending data setting
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData( storyType, filePath, CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, storyInfo );
		// Set before the scene change, as on the other story paths.
		Singleton<GameBase>.Instance.dataManager.storyData.backScene = this.curSceneType;
		
		// 스토리로 넘어간다.
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Story, true);
	}

    /**
     * @brief SelectDate버튼 클릭
    */
    public void OnStartDateBtn()
    {
        // Clears the selected boy to Undefine before the SelectDate scene opens.
        Singleton<GameBase>.Instance.dataManager.characterData.selectDateBoy = CommonDefine.eCharacterType.Undefine;
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_SelectDate, false);
    }

    /**
     * @brief 드레스룸
    */
    public void OnDressRoomBtn()
    {
    }

    /**
     * @brief RecordRoom 클릭
    */
    public void OnHisRoomBtn()
    {
        // Clears the his-room character to Undefine before opening its popup.
        Singleton<GameBase>.Instance.dataManager.characterData.hisRoomCharacter = CommonDefine.eCharacterType.Undefine;
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.HisRoomPop], false);
    }

    /**
     * @brief 캐릭터 초대
    */
    public void OnInviteBtn()
    {
        // A ticket count of zero or less opens InvitePop, and any positive count opens the
        // ticket-use popup. int.Parse throws if the value is not numeric.
        if(int.Parse(Singleton<GameBase>.Instance.goodsManager.boyTicketValue) <= 0)
            Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.InvitePop], false);
        else
            OnInviteTicket();
    }

    public void OnInviteTicket()
    {
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.InviteTicketUsePop], false);
    }


    public void OnPackageBtn()
    {
        // Clears isAutoOpen on this popup entry before opening it from the button.
        scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.PackagePop].isAutoOpen = false;
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.PackagePop], false);
    }

    public void OpenPackagePop(PackagePop.eTapGroup _openTap)
    {
        // Creates a separate copy of the package popup under the popup root, opened on the
        // requested tab.
        PackagePop pop = Instantiate(packagePop) as PackagePop;
        pop.transform.parent = Singleton<GameBase>.Instance.popupRoot.transform;
        pop.transform.localPosition = Vector3.zero;
        pop.transform.localScale = Vector3.one;
        pop.OnSelectTapBtn(_openTap);
    }

    /**
    * @brief 보상 Ad
    */
    public void OnRewardBtn()
    {
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.SpecialRewardPop], false);
    }

    /**
    * @brief 초대장 구매 팝업
    */
    public void OnAttractionBtn()
    {
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.AttractionPop], false);
    }

    /**
    * @brief 힌트 구매 팝업
    */
    public void OnOpenBuyHintPop()
    {
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.BuyHintPop], false);
    }

    /**
    * @brief 원주년 이벤트 팝업
    */
    public void OnOpenOneWeekPop()
    {
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(scenePopMng.m_CurScenePopup[(int)eWaitRoomPopType.OneWeekEventPop], false);
    }

    public void OnOpenClothBox()
    {
    }

    void SetEpisodeStory()
    {
        // The current episode number is also the 0-based row index into EpisodeStoryInfo, which
        // IsCompleteEpisode has already bounded.
        int storyIdx = Convert.ToInt32(Singleton<GameBase>.Instance.dataManager.storyData.GetCurEpisodeNum());

        StoryInfo storyInfo = GetCurDateStoryInfo(storyIdx);
        CommonDefine.eScriptType storyType = (CommonDefine.eScriptType)Enum.Parse(typeof(CommonDefine.eScriptType), storyInfo.StoryType);

        // A connecting story found for this type and key takes precedence. Otherwise the path
        // comes from EPISODE_FILE_PATH, as in Datas/<language>/Episode/<StoryType>_<StoryNum>.
        // Each GetCurDateStoryInfo call reads the XML again.
        string filePath = Singleton<GameBase>.Instance.dataManager.storyData.GetConnectingStory( storyType, GetCurDateStoryInfo(storyIdx).StoryKey );

        if(!string.IsNullOrEmpty(filePath))
        {
            Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData( storyType, filePath,
                                                                    CommonDefine.eStoryInfoType.EpisodeStoryInfo, GetCurDateStoryInfo(storyIdx) );
        }
        else
        {
            Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData( storyType, 
                                                                    string.Format(EPISODE_FILE_PATH, storyInfo.StoryType, storyInfo.StoryNum, Global_Base.GetLanguageFileString_B()), 
                                                                    CommonDefine.eStoryInfoType.EpisodeStoryInfo, GetCurDateStoryInfo(storyIdx) );
        }

        // Clears the story boy to Undefine for episode stories.
        Singleton<GameBase>.Instance.dataManager.storyData.SetStoryBoy( CommonDefine.eCharacterType.Undefine );
        Singleton<GameBase>.Instance.dataManager.storyData.backScene = this.curSceneType;

        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Story, true);
    }


    StoryInfo GetCurDateStoryInfo(int _storyIndex)
    {
        // 스토리 데이터 읽어오기
        List<StoryInfo> xmlDatas = new List<StoryInfo>();

        xmlDatas = XmlParser.Read<StoryInfo>( string.Format("Datas/{0}/EpisodeStoryInfo",Global_Base.GetLanguageFileString_B()), false, false, false );

        // An index at or past the row count throws, which is why OnStartEpisodeBtn checks
        // IsCompleteEpisode first.
        StoryInfo readStoryData = xmlDatas[_storyIndex];
        return readStoryData;
    }

    List<StoryInfo> LoadStoryInfoXMLFile()
    {
        string filePath = "Datas/{1}/{0}";
        // The info type's name fills {0} and the language fills {1}, so EpisodeStoryInfo gives
        // Datas/<language>/EpisodeStoryInfo.
        string storyFilePath = string.Format(filePath, Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.storyInfoType.ToString(), Global_Base.GetLanguageFileString_B() );

        List<StoryInfo> xmlData = XmlParser.Read<StoryInfo>( storyFilePath, false, false, false );
        return xmlData;
    }
}
