/*
 * Runs the special attendance popup. On open it loads the reward table for the current language,
 * advances and stores the day index, builds one unit per table row and grants today's reward.
 * Watching a video ad grants the same reward a second time through GetReward. The ad completion
 * and cancel handlers each unsubscribe both handlers, so the next ad request starts with one copy
 * of each.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SpecialAttendancePop : RPopupController 
{
	#region member variable

    const string SD_CHARACTER_NAME 				= "SD_{0}";
    const string ATTEND_DATA_FILE_PATH 			= "Datas/{0}/SpecialAttendanceData";
    const string REWARD_PRIZE_CHECK_KEY 		= "specailPrizeDay";
	const string REWARD_CHECK_KEY 				= "specailAttendDay";

	public UIGrid unitGrid;
	public SpecialAttendanceUnit attendUnit;
	public GameObject unitRoot;
    public SpecialAttendPrizePop attendPrizePop;

	public List<AttendanceUnit> m_AttendanceData = new List<AttendanceUnit>();
	public int m_TodayIndex;
	private bool m_TwicePrize;

	Action ActionShowADComplete;
	Action videoCancelEvent;
	#endregion

	public override void OnOpenPopup()
	{
		base.OnOpenPopup ();
		
		LoadAndSetAttendance ();
	}

	void LoadAndSetAttendance()
	{
        // The language string fills the {0} slot, so each language reads its own table.
        m_AttendanceData = XmlParser.Read<AttendanceUnit>(string.Format(ATTEND_DATA_FILE_PATH,Global_Base.GetLanguageFileString_B()), false, false, false );

		// Stores a day-based limit under REWARD_CHECK_KEY, which CheckMenuallyConditionCheck reads
		// back later.
		Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay( REWARD_CHECK_KEY, TimeCheckManager.eTimerType.Day, 1, true );
		// 출석에 대한 보상 count를 현재 날짜를 계산해서 보여준다.
		m_TodayIndex = Singleton<GameBase>.Instance.dataManager.UIdata.SaveSpecialAttendancePlus();

		// The returned index is both kept here and saved as the reward index.
		Singleton<GameBase>.Instance.dataManager.UIdata.SaveSpecialAttenanceRewardIndex( m_TodayIndex );

		// An index at or past the row count means no rows are left. The popup closes before any
		// unit is built or any reward is granted, which also keeps SetReward from indexing past
		// the table.
		if (m_TodayIndex >= m_AttendanceData.Count) 
		{
			OnClosePopup ();
			return;
		}

		for (int i = 0; i < m_AttendanceData.Count; ++i) 
		{
			SpecialAttendanceUnit newUnit = Instantiate( attendUnit ) as SpecialAttendanceUnit;
			newUnit.transform.parent = unitRoot.transform;
			newUnit.transform.localPosition = Vector3.zero;
			newUnit.transform.localScale = Vector3.one;
			// Day numbers are 1-based. With m_TodayIndex 2, rows 0 to 2 show as opened and only
			// row 2 gets the new-day mark.
			newUnit.SetUnit( m_AttendanceData[i], i+1, (i <= m_TodayIndex ), i == m_TodayIndex );
			 
		}
			
		unitGrid.repositionNow = true;

		// 오늘 출석한 보상을 준다.
		SetReward();
	}

	public override bool CheckMenuallyConditionCheck()
	{
		base.CheckMenuallyConditionCheck ();
		DateTime curDate = Singleton<GameBase>.Instance.timeCheckManager.GetSaveTime( REWARD_CHECK_KEY);

		// The popup counts as due only when the index is within the table and the saved day limit
		// has passed.
		if (m_TodayIndex <= m_AttendanceData.Count) 
		{
			if (Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDay ( curDate, true )) 
			{
				return true;
			}
		}

		return false;
	}

	private void SetReward()
	{
        // PrizeType must match an eGoodsType member name exactly, or Enum.Parse throws.
        CommonDefine.eGoodsType goodsType = (CommonDefine.eGoodsType)Enum.Parse(typeof(CommonDefine.eGoodsType), m_AttendanceData[m_TodayIndex].PrizeType );
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue( goodsType, m_AttendanceData[m_TodayIndex].PrizeValue );
	}

    public void OnOkBtn()
    {
        OnClosePopup();
    }
    public override void OnClosePopup()
    {
        base.OnClosePopup();
    }


	public void OnShowADBtn()
	{
		// Removing before adding keeps each delegate at one copy of its handler, even if the
		// button is pressed repeatedly.
		ActionShowADComplete -= EventShowADComplete;
		videoCancelEvent -= VideoCancelEvent;
		ActionShowADComplete += EventShowADComplete;
		videoCancelEvent += VideoCancelEvent;
		Singleton<GameBase>.Instance.SDKManager.DoShowVideo( ActionShowADComplete, videoCancelEvent);
	}

	void VideoCancelEvent()
	{
		ActionShowADComplete -= EventShowADComplete;
		videoCancelEvent -= VideoCancelEvent;
	}
	
	void EventShowADComplete()
	{
		ActionShowADComplete -= EventShowADComplete;
		videoCancelEvent -= VideoCancelEvent;

		StartCoroutine ( GetReward() );
	}

    IEnumerator GetReward()
    {
        // Waits one frame, then shows the alert, grants the reward again and closes.
        yield return 0;

		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup( gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("DAILY_REWARD_TWICE_GET"), Localization.Get("COMMON_OK"), string.Empty, false, false );
		WaitRoomSceneManager.Instance.isShowAD = true;

		SetReward ();
		OnClosePopup ();
    }
}
