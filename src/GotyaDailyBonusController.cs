/*
 * Runs the free daily draw: up to three free single draws per day, with a cooldown of timerMinute
 * minutes after each one. SaveAndCheckDailyTicket resets the daily count and the saved draw time
 * once the stored day has passed. CheckTimer then does one of three things: it starts the
 * StartTimer countdown from the saved time, shows the free message, or shows the used-up message.
 * OnBonusGotya spends one free draw through GotyaSceneManager, saves the draw time and restarts
 * the countdown. When the countdown runs out, the saved time is cleared and m_IsCanGotyaTime lets
 * SetStateUI enable the button again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GotyaDailyBonusController : MonoBehaviour {

	//------ const
	private const int MAX_FREE_GOTYA_COUNT = 3;
	private const string LIMITED_KEY = "gotyaBonus";
	
	//------ enum
	private enum eStateType
	{
		/// <summary>
		/// Values double as indexes into btnStateObjArr: enableBtn shows element 0 and disableBtn
		/// shows element 1.
		/// </summary>
		enableBtn,
		disableBtn,
		MAXCOUNT,
		Undefine
	};
	
	//------ Private
	private bool m_IsCheckTimer = true;
	/// <summary>
	/// True when no cooldown is running; together with a remaining daily draw it is what enables
	/// the free button and OnBonusGotya.
	/// </summary>
	private bool m_IsCanGotyaTime;
	
	//------ Public
	public UILabel bonusValueInfoLabel;	
	public int timerMinute = 0;
	public GameObject[] btnStateObjArr;
	public UILabel[] gotyaTicketCountLabel;
	Coroutine timerCoroutine; //Coroutine 으로 돌려야 타이머가 바로 멈춰진다~~
	bool isPause = false;
	
	//================ Public Methods
	public void DoCheckBonusTicket()
	{
		SaveAndCheckDailyTicket();
		SetBonusGotya();
	}

	/// <summary>
	/// Stopping the coroutine on pause and recomputing through CheckTimer on resume makes the
	/// countdown reflect time spent in the background rather than only frames that ran.
	/// </summary>
	private void OnApplicationPause( bool pauseStatus )
	{
		if(pauseStatus)
		{
			isPause = true;
			if(timerCoroutine != null)
				StopCoroutine(timerCoroutine);
		}
		else
		{
			if(isPause)
			{
				isPause = false;
				CheckTimer();
			}
		}
	}
	
	public void SaveAndCheckDailyTicket()
	{
		bool isSaved = Singleton<GameBase>.Instance.timeCheckManager.IsSavedLimitedDay(LIMITED_KEY);
		
		if(isSaved)
		{
			bool isPastDaily = Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDay(LIMITED_KEY, true);
			if(isPastDaily) ResetDailyGotya();
		}
		else ResetDailyGotya();
	}

	private void ResetDailyGotya()
	{
		// Saves a new one-day limit under LIMITED_KEY before zeroing the count and clearing the
		// last draw time; an empty time sends CheckTimer to its free branch.
		Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay(LIMITED_KEY, TimeCheckManager.eTimerType.Day, 1, true);
		Singleton<GameBase>.Instance.dataManager.UIdata.dailyBonusGotya = 0;
		Singleton<GameBase>.Instance.dataManager.UIdata.SaveBonusGotyaTime(string.Empty);
	}
	
	//================ Private 
	private void ResetStateBtn(eStateType _visibleBtnType)
	{
		for(int i=0; i < btnStateObjArr.Length; i++)
			btnStateObjArr[i].SetActive(i.Equals((int)_visibleBtnType));
	}

	private void CheckTimer()
	{
		string lastGotyaDate = Singleton<GameBase>.Instance.dataManager.UIdata.GetLastBonusGotyaTime();
		
		Debug.Log("lastGotyaDate : " + lastGotyaDate);
		// Three cases: a saved time with draws left starts the countdown, no saved time means the
		// cooldown is over, and a saved time with all draws used shows the end message and leaves
		// m_IsCanGotyaTime unchanged.
		if(!string.IsNullOrEmpty(lastGotyaDate) && IsHaveDailyBonusTicket())
		{
			// If more than timerMinute minutes have passed, the minute argument is negative, e.g.
			// 30 - 45 = -15, so StartTimer ends on its first step and frees the draw.
			TimeSpan differenceTime = Singleton<GameBase>.Instance.dataManager.conditionData.GetDifferenceTme(lastGotyaDate);
			// The whole minutes elapsed and the Seconds component are used. Example:
			// timerMinute 30, elapsed 12:20 starts at 18 minutes, 40 seconds.
			timerCoroutine = StartCoroutine(StartTimer(timerMinute - (int)differenceTime.TotalMinutes, 60 - differenceTime.Seconds));
		}else if(string.IsNullOrEmpty(lastGotyaDate))
		{
			bonusValueInfoLabel.text = Localization.Get("GOTYA_FREE_ALERT");
			m_IsCanGotyaTime = true;
		}else if(!IsHaveDailyBonusTicket() )
		{
			bonusValueInfoLabel.text = Localization.Get("GOTYA_BONUS_END_ALERT");
		}
	}
	
	private IEnumerator StartTimer(int _minute , int _second)
	{
		string timeFormat = "{0}:{1}";
		int minute = _minute;
		int second = _second;
		
		while( true )
		{
			// Each step moves back one second before drawing, so a start of 18:40 first shows
			// 18:39; after 00 the minute drops and the seconds wrap to 59.
			if(second <= 0)
			{
				second = 59;
				minute--;
			}else
			{
				second--;
			}
			
			// Expiry clears the saved time so later CheckTimer calls take the free branch, then
			// refreshes the buttons.
			if(minute < 0 || isPause)
			{
				Singleton<GameBase>.Instance.dataManager.UIdata.SaveBonusGotyaTime(string.Empty);
				bonusValueInfoLabel.text = Localization.Get("GOTYA_FREE_ALERT");
				m_IsCanGotyaTime = true;
				SetStateUI();
				break;
			}
			
			
			// Both parts are padded to two digits, e.g. 5 and 7 show as 05:07.
			bonusValueInfoLabel.text = string.Format( timeFormat , minute.ToString("0#") , second.ToString("0#") );
			yield return new WaitForSeconds(1);
		}
	}
	
	private void SetBonusGotya()
	{
		CheckTimer();
		SetStateUI();
	}
	
	private void SetStateUI()
	{
		if(IsHaveDailyBonusTicket() && m_IsCanGotyaTime)
			ResetStateBtn(eStateType.enableBtn);
		else
			ResetStateBtn(eStateType.disableBtn);

		int curBonusGotyaTicketCount = Singleton<GameBase>.Instance.dataManager.UIdata.dailyBonusGotya;
		for(int i=0; i < gotyaTicketCountLabel.Length; i++)
		{
			// Every label gets the same text, built from the used count and the maximum of three,
			// e.g. 1 and 3.
			gotyaTicketCountLabel[i].text = string.Format(Localization.Get("GOTYA_ONCE_FREE"), curBonusGotyaTicketCount , MAX_FREE_GOTYA_COUNT.ToString());
		}
	}
	
	//================ Public Events
	public void OnBonusGotya()
	{	
		// Taps are ignored while a draw is in progress, because the scene manager clears its
		// button flag during one.
		if(!GotyaSceneManager.Instance.IsUseGotyaBtn())
		{
			return;
		}
		
		if(IsHaveDailyBonusTicket() && m_IsCanGotyaTime)
		{
			// Clearing the flag and saving the current time before the draw means the CheckTimer
			// call below finds a fresh time and starts a full timerMinute countdown, provided
			// draws remain.
			m_IsCanGotyaTime = false;
			Singleton<GameBase>.Instance.dataManager.UIdata.dailyBonusGotya += 1;
			string curDate = Singleton<GameBase>.Instance.dataManager.conditionData.GetCurDateTime();
			
			DateTime saveTime = Convert.ToDateTime(curDate);
			// The time is stored with the "F" full date and time pattern; CheckTimer hands this
			// string back to GetDifferenceTme.
			Singleton<GameBase>.Instance.dataManager.UIdata.SaveBonusGotyaTime(saveTime.ToString("F"));
			GotyaSceneManager.Instance.OnGotyaOnceFreeBtn();
			
			SetStateUI();
			CheckTimer();
		}
	}

	private bool IsHaveDailyBonusTicket()
	{
		// True while fewer than three free draws were used today: counts 0, 1 and 2 pass, and 3
		// does not.
		return Singleton<GameBase>.Instance.dataManager.UIdata.dailyBonusGotya < Int32.Parse(MAX_FREE_GOTYA_COUNT.ToString());
	}
}
