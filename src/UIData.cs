/*
 * Holds UI state shared between scenes and wraps persisted settings in typed accessors. Plain
 * fields and properties keep in-memory values such as the album page, selected tabs and deco
 * score, which exist only for the life of this object. Other properties read and write strings
 * through the data manager under the key constants, parsing them to bool, int or float on each
 * access. The reward pack is stored as one comma-separated string that SaveRewardPackItem appends
 * to and GetRewardPack splits. A few members open a common popup or change scene.
 */
using System;
using UnityEngine;
using DG.Tweening;
using static CommonDefine;
using System.Collections.Generic;

public class UIData : MonoBehaviour
{
    public const string MYROOM_DECO_INTERIOR = "MyroomDecoInterior";
    public const string MYROOM_SELECT_ITEM = "MyRoomSelectItem";
    public const string DECO_ITEM_HAVE_LIST = "DecoItemHaveList";
    public const string INTERIOR_HAVE_ITEM_LIST = "InteriorHaveItemList";
    public const string SPECIAL_ATTEND_DAY_CHECK = "SpecialAttendDayCheck";
    /// <summary>
    /// Format pattern with three slots that the caller fills to build a per-story key.
    /// </summary>
    public const string ISBUY_ALBUMSTORY_HEADER = "ISBuyAlbumStory_{0}_{1}_{2}";
    public const string NEXT_ALBUM_OPEN_INDEX = "NextAlbumOpenIndex";
    public const string BGM_VOLUME = "BgmVolume";
    public const string SFX_VOLUME = "SfxVolume";
    public const string VIBRATE_STATE = "VibrateState";
    public const string DAILY_BONUS_GOTYA = "DailyBonusGotya";
    public const string BONUS_GOTYA_TIMER = "BonusGotyaTimer";
    public const string SPECIAL_ATTEND_REWARD_INDEX = "specialAttendIndex";

    public const string IS_DO_REVIEW = "isReview";

    public const string BONUS_GOTYA_VALUE = "3";

    public const string REWARD_PACK_ITEM = "rewardPack";

    public const string NEW_ALBUM_STORY = "newAlbumStory";

    //save album story open
    public const string ALBUM_OPEN_CHAPTER = "open_{0}_{1}";

    public bool isOpenCloth = false;

    public AlbumSceneManager.eGroupType albumPageType = AlbumSceneManager.eGroupType.Undefine;
    public bool isShowMidAD = false;
    public bool isShowMidAD_Illust = false;
    public int albumInduceIndex {
        get
        {
            return m_albumIndex;
        }
        set
        {
            m_albumIndex = value;
        }
    }
    /// <summary>
    /// -1 means no album index has been set.
    /// </summary>
    private int m_albumIndex = -1;

    private CommonDefine.eCharacterType m_SelectRecordTapBoy = CommonDefine.eCharacterType.Undefine;
    public CommonDefine.eCharacterType selectRecordTapBoy
    {
        get
        {
           return m_SelectRecordTapBoy;
        }
        set
        {
            m_SelectRecordTapBoy = value;
        }

    }

    /// <summary>
    /// 마이룸 시작시 예전 버전에 대한 팝업
    /// </summary>
    public void ShowMyRoomFirstAlert()
    {
        // Passes this object and the method name GoGotyaPage so the popup can reach it by name;
        // the cancel method is an empty string.
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject, "GoGotyaPage", string.Empty, Localization.Get("TIP_ALERT"), Localization.Get("MY_ROOM_DESC_POP"), Localization.Get("GO_GOTYA"), Localization.Get("COMMON_CANCEL"), false, false);
    }


    public void GoGotyaPage()
    {
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene( CommonDefine.eScene.Scene_Gotya, true);
    }

    #region 새로운 스토리도 실시간 확인(GetNewAlbumStory) 
    public void SaveNewAlbumStory(bool _isNewStory)
    {
        // Stored through SaveLocalData as "True" or "False"; GetNewAlbumStory parses it back,
        // defaulting to false.
        Singleton<GameBase>.Instance.dataManager.SaveLocalData(NEW_ALBUM_STORY, _isNewStory.ToString());
    }

    public bool GetNewAlbumStory()
	{
        return Boolean.Parse(Singleton<GameBase>.Instance.dataManager.GetLocalData(NEW_ALBUM_STORY, "false"));   
	}
	#endregion

	#region 리워드팩 저장관련 코드
	/// <summary>
	/// Appends the key to the comma list, so a stored "a,b" plus "c" becomes "a,b,c". Duplicates
	/// are appended again, and a key containing a comma would later split into two entries.
	/// </summary>
	public void SaveRewardPackItem(string _key)
	{
		var GetRewardaPackItem = Singleton<GameBase>.Instance.dataManager.GetData(REWARD_PACK_ITEM, string.Empty);

		if (!string.IsNullOrEmpty(GetRewardaPackItem))
		{
			GetRewardaPackItem = string.Format("{0},{1}" , GetRewardaPackItem , _key );
		}
		else
		{
			GetRewardaPackItem = _key;
		}
	
		Singleton<GameBase>.Instance.dataManager.SaveCurData(REWARD_PACK_ITEM, GetRewardaPackItem);
	}

	/// <summary>
	/// Removes only the first matching entry, then rebuilds the stored string by clearing it and
	/// appending the rest one by one. For example, "a,b,a" minus "a" becomes "b,a".
	/// </summary>
	public void RemoveRewardPackItem(string _key)
	{
		var getRemoveRewardPackItemList = GetRewardPack();
		
		if (!getRemoveRewardPackItemList.Contains(_key))
		{
			return;
		}
		getRemoveRewardPackItemList.Remove(_key);
	
		//비우고 리스트에 저장된 것들 저장 하기!
		Singleton<GameBase>.Instance.dataManager.SaveCurData(REWARD_PACK_ITEM, string.Empty);
		
		for (int i = 0; i < getRemoveRewardPackItemList.Count; i++)
        {
            SaveRewardPackItem(getRemoveRewardPackItemList[i]) ;
        }

	}

	public void RemoveRewardAllPackItem()
	{
		Singleton<GameBase>.Instance.dataManager.SaveCurData(REWARD_PACK_ITEM, string.Empty);
	}

	/// <summary>
	/// Returns a new list on each call, empty when nothing is stored; edits to it change nothing
	/// until saved.
	/// </summary>
	public List<string> GetRewardPack()
	{	
		List<string> getRewardPackList = new List<string>();

		var getRewardPackItem = Singleton<GameBase>.Instance.dataManager.GetData(REWARD_PACK_ITEM, string.Empty);

		if (string.IsNullOrEmpty(getRewardPackItem))
		{
			return getRewardPackList;
		}

		var getRewardPackArr = Singleton<GameBase>.Instance.dataManager.GetData(REWARD_PACK_ITEM, string.Empty).Split(',');

		for (int i = 0; i < getRewardPackArr.Length; i++)
		{
		    getRewardPackList.Add(getRewardPackArr[i]);
		}

		return getRewardPackList;
	}


    WaitPlaceManager.eWaitPlaceType m_LastWaitRoomType = WaitPlaceManager.eWaitPlaceType.Undefine;
    /// <summary>
    /// Undefine is reported as OutSide, so readers never see Undefine, even before anything is set.
    /// </summary>
    public WaitPlaceManager.eWaitPlaceType lastWaitRoomType
    {
        get
        {
            if( m_LastWaitRoomType.Equals ( WaitPlaceManager.eWaitPlaceType.Undefine) )
            {
                return WaitPlaceManager.eWaitPlaceType.OutSide;
            }

            return m_LastWaitRoomType;
        }
        set
        {
            m_LastWaitRoomType = value;
        }
    }

    #endregion


    #region 리뷰가는 과정
    public void SaveDoingReview(bool _isShow)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData( IS_DO_REVIEW, _isShow.ToString());
    }

    /// <summary>
    /// bool.Parse throws if the stored text is not "true" or "false" in some letter case.
    /// </summary>
    public bool GetIsDoingReview()
    {
        return bool.Parse(Singleton<GameBase>.Instance.dataManager.GetData(IS_DO_REVIEW, "false"));
    }
    #endregion
    
    /// <summary>
    /// Stored as the float's text with a default of "1"; both Convert.ToSingle and value.ToString
    /// use the current culture.
    /// </summary>
    public float BgmVolume
    {
        get
        {
            string result = Singleton<GameBase>.Instance.dataManager.GetData(BGM_VOLUME, "1");

            return System.Convert.ToSingle(result);
        }

        set
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(BGM_VOLUME, value.ToString());
        }
    }

    public float SfxVolume
    {
        get
        {
            string result = Singleton<GameBase>.Instance.dataManager.GetData(SFX_VOLUME, "1");

            return System.Convert.ToSingle(result);
        }

        set
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(SFX_VOLUME, value.ToString());
        }
    }

    /// <summary>
    /// The date string is stored exactly as given; GetLastBonusGotyaTime reads it back with an
    /// empty string as the default.
    /// </summary>
    public void SaveBonusGotyaTime(string _date)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(BONUS_GOTYA_TIMER, _date);
    }

    public string GetLastBonusGotyaTime()
    {
        return Singleton<GameBase>.Instance.dataManager.GetData(BONUS_GOTYA_TIMER, string.Empty);
    }

    /// <summary>
    /// Defaults to 0 when unset; int.Parse throws on non-numeric text.
    /// </summary>
    public int dailyBonusGotya
    {
        get
        {
            string result = Singleton<GameBase>.Instance.dataManager.GetData(DAILY_BONUS_GOTYA, "0");

            return int.Parse(result);
        }

        set
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(DAILY_BONUS_GOTYA, value.ToString());
        }
    }

    /// <summary>
    /// Defaults to true when unset; Convert.ToBoolean throws on text other than true or false.
    /// </summary>
    public bool vibrateState
    {
        get
        {
            string result = Singleton<GameBase>.Instance.dataManager.GetData(VIBRATE_STATE, "true");

            return System.Convert.ToBoolean(result);
        }

        set
        {
            Singleton<GameBase>.Instance.dataManager.SaveCurData(VIBRATE_STATE, value.ToString());
        }
    }

    MyRoomContents.eOpenTapType m_openForceTapType = MyRoomContents.eOpenTapType.Undefine;
    public MyRoomContents.eOpenTapType openForceTapType
    {
        get
        {
            return m_openForceTapType;
        }
        set
        {
            m_openForceTapType = value;
        }
    }

    AlbumChapterInfo m_PrevAlbumInfo;

    public AlbumChapterInfo prevAlbumInfo
    {
        get
        {
            return m_PrevAlbumInfo;
        }
        set
        {
            m_PrevAlbumInfo = value;
        }
    }

    int m_PrevAlbumIndex;

    public int prevAlbumIndex
    {
        get
        {
            return m_PrevAlbumIndex;
        }
        set
        {
            m_PrevAlbumIndex = value;
        }
    }

    CommonDefine.eAlbumType m_CurAlbumType = eAlbumType.Undefine;
    public CommonDefine.eAlbumType curAlbumType
    {
        get
        {
            return m_CurAlbumType;
        }
        set
        {
            m_CurAlbumType = value;
        }
    }

    bool m_IsEndingStoryOpenForce = false;
    public bool isEndingStoryOpenForce
    {
        get
        {
            return m_IsEndingStoryOpenForce;
        }
        set
        {
            m_IsEndingStoryOpenForce = value;
        }
    }

    float m_CurDecoScore = 0.0f;
    public float curDecoScore
    {
        get
        {
            return m_CurDecoScore;
        }
        set
        {
            m_CurDecoScore = value;
        }
    }


    float m_nextChapterOpenRate = 0.0f;
    public float nextChapterOpenRate
    {
        get
        {
            return m_nextChapterOpenRate;
        }
        set
        {
            m_nextChapterOpenRate = value;
        }
    }

    public int GetSpecialAttendanceRewardCount()
    {
        // -1 is returned when no count has ever been saved.
        int initCount = -1;

		int currentCount = int.Parse( Singleton<GameBase>.Instance.dataManager.GetData( SPECIAL_ATTEND_DAY_CHECK, initCount.ToString() ) );

        return currentCount;
    }

    public void SaveSpecialAttenanceRewardIndex(int _index)
    {
        Singleton<GameBase>.Instance.dataManager.SaveCurData(	SPECIAL_ATTEND_REWARD_INDEX, _index.ToString() );
    }

    /// <summary>
    /// Defaults to 0 when no index has been saved.
    /// </summary>
    public int GetSpecialAttendanceRewardIndex()
    {
        return int.Parse(Singleton<GameBase>.Instance.dataManager.GetData(SPECIAL_ATTEND_REWARD_INDEX, 0.ToString()));
    }

    /// <summary>
    /// Reads the count, adds one, saves it and returns the new value; on an unset count the first
    /// call gives -1 + 1 = 0.
    /// </summary>
    public int SaveSpecialAttendancePlus()
    {
        int nowAttendDay = GetSpecialAttendanceRewardCount();

        Singleton<GameBase>.Instance.dataManager.SaveCurData( SPECIAL_ATTEND_DAY_CHECK, ( nowAttendDay + 1 ).ToString() );

        return nowAttendDay + 1;
    }
}
