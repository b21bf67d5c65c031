/*
 * Shows one daily offerwall mission read from the language's DailyMissionData JSON, tracks its
 * progress and lets the player claim its gold. Opening the popup subscribes to offerwall success
 * and runs SetOfferWallMission, which applies the daily reset, writes the gold text and calls
 * SetDynamicUI. SetDynamicUI picks a state, shows the matching button and either starts the
 * countdown or shows the done text. Offerwall callbacks rerun SetDynamicUI, and closing
 * unsubscribes and raises the daily-mission check event that WaitRoomDailyMissionChecker listens
 * to.
 */
using UnityEngine;
using System.Collections;
using MelviRia;

public class DailyMissionPop : RPopupController {
	#region Enum
	/// <summary>
	/// Member order matters: DoMission, GetGold and Complete are 0, 1 and 2, and SetStateBtns shows
	/// the stateBtnArr entry with that index, so the array must list the buttons in this order.
	/// </summary>
	enum eStateType {
		DoMission,
		GetGold,
		Complete,
		MAXCOUNT,
		Undefine
	}
	#endregion

	#region EventAction
	#endregion

	#region Constance
	private const string DAILY_REWARD_MISSION = "DailyReward_{0}";
	#endregion
	
	#region Field
	#endregion
	
	#region Serialize Field
	public GameObject[] stateBtnArr;

	public UILabel goldInfoLabel;
	public UILabel missionCountLabel;
	public UILabel timerLabel;
	#endregion

	/// <summary>
	/// Holds the running countdown so SetTimer can stop it before starting another; otherwise each
	/// refresh would add a second loop writing the same label.
	/// </summary>
	Coroutine timerRoutine = null;

	#region System

	#endregion
	
	#region Function
	#region virtual function
	public override void OnOpenPopup () {
		base.OnOpenPopup ();
		MiriRex.Event_OfferwallSuccess += OfferwallSuccess;
		this.SetOfferWallMission();
	}

	public override void OnClosePopup () {
		base.OnClosePopup ();
		MiriRex.Event_OfferwallSuccess -= OfferwallSuccess;
		EventManager.EVENT_DO_CHECK_DAILY_MISSION();
	}
	#endregion

	private void OfferwallSuccess(int _point) {
		SetDynamicUI();
	}

	/// <summary>
	/// Kept as trimmed JSON text; SetDynamicUI parses m_MissionCompleteCount with int.Parse, so
	/// non-numeric data throws there.
	/// </summary>
	string m_RewardGold = string.Empty;
	string m_MissionCompleteCount = string.Empty;

	eStateType m_CurStateType = eStateType.Undefine;
	CommonDefine.eSpecialRewardType m_RewardType = CommonDefine.eSpecialRewardType.Undefine;
	/// <summary>
	/// JSON values come back quoted, hence Trim('"'); Enum.Parse throws if MissionType is not a
	/// name in eSpecialRewardType.
	/// </summary>
	private void SetOfferWallMission() {
		MelviRia.JSONObject dailyMissionData = GameBase.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/DailyMissionData", Global_Base.GetLanguageFileString_B()));
		MelviRia.JSONObject offerMission = dailyMissionData["DailyReward"]["Mission_0"];
		string missionType = offerMission["MissionType"].ToString().Trim('"');
		m_RewardGold = offerMission["RewardPrizeValue"].ToString().Trim('"');
		m_MissionCompleteCount = offerMission["MissionCount"].ToString().Trim('"');
		m_RewardType = (CommonDefine.eSpecialRewardType)System.Enum.Parse(typeof(CommonDefine.eSpecialRewardType), missionType);

		// The first visit creates a one-day entry under the key, so the past check below has a
		// date to compare against.
		if (!GameBase.Instance.timeCheckManager.IsSavedLimitedDay(string.Format(DAILY_REWARD_MISSION, missionType))) {
			GameBase.Instance.timeCheckManager.SaveLimitedDay(string.Format(DAILY_REWARD_MISSION, missionType), TimeCheckManager.eTimerType.Day, 1);
		}

		bool isPastTimer = GameBase.Instance.timeCheckManager.IsPastLimitedDay(string.Format(DAILY_REWARD_MISSION, missionType));
		// Once that day has passed, the entry is renewed for another day and the counts and the
		// claimed flag are cleared, so the mission starts over.
		if (isPastTimer) {
			GameBase.Instance.timeCheckManager.SaveLimitedDay(string.Format(DAILY_REWARD_MISSION, missionType), TimeCheckManager.eTimerType.Day, 1);

			GameBase.Instance.dataManager.characterData.ResetSpecialRewardMissionCount(m_RewardType);
			GameBase.Instance.dataManager.characterData.ResetRewardMissionCount(m_RewardType);
			GameBase.Instance.dataManager.characterData.SetDailyRewrardState(m_RewardType, false);
		}

		this.SetStaticUI();
		this.SetDynamicUI();
	}

	private void SetStaticUI() {
		this.goldInfoLabel.text = string.Format(Localization.Get("GOLD_PLUS"), this.m_RewardGold);
	}

	/// <summary>
	/// Example: a stored count of 7 with MissionCount 5 is clamped to 5 and shown as 5 of 5, giving
	/// GetGold, or Complete if already claimed; below 5 the state is DoMission.
	/// </summary>
	private void SetDynamicUI() {
		bool isReceivedReward = GameBase.Instance.dataManager.characterData.IsGetDailyReward(m_RewardType);
		int offerMissionCount = GameBase.Instance.dataManager.characterData.GetMissionCount(CommonDefine.eSpecialRewardType.OfferWall);
		int maxMissionCount	= int.Parse(m_MissionCompleteCount);

		offerMissionCount = System.Math.Min(offerMissionCount, maxMissionCount);
		this.missionCountLabel.text = string.Format(Localization.Get("DAILY_MISSION_SUB"), offerMissionCount, m_MissionCompleteCount);
		if (isReceivedReward) {
			this.m_CurStateType = eStateType.Complete;
		}
		else if (offerMissionCount >= maxMissionCount) {
			this.m_CurStateType = eStateType.GetGold;
		}
		else {
			this.m_CurStateType = eStateType.DoMission;
		}
		this.SetStateBtns();
		this.SetTimer();
	}

	private void SetStateBtns() {
		for (int i=0; i<this.stateBtnArr.Length; ++i) {
			this.stateBtnArr[i].SetActive(i.Equals((int)this.m_CurStateType));
		}
	}

	private void SetTimer() {
		if (this.timerRoutine != null) {
			StopCoroutine(this.timerRoutine);
		}
		// Only DoMission counts down; GetGold and Complete show the done text and leave no loop
		// running.
		if (this.m_CurStateType.Equals(eStateType.DoMission)) {
			this.timerRoutine = StartCoroutine(StartMissionTimer());
		}
		else {
			this.timerLabel.text = Localization.Get("MISSION_COMPLETE_ALERT");
		}
	}

	/// <summary>
	/// Each second the label shows 23 minus the span's hours, 59 minus its minutes and 59 minus its
	/// seconds for the mission key; when all three reach zero the mission is reloaded, which may
	/// reset it, and the loop ends.
	/// </summary>
	private IEnumerator StartMissionTimer() {
		while (true) {
			System.TimeSpan remainTimer = GameBase.Instance.timeCheckManager.GetRemainLastDayTime(string.Format(DAILY_REWARD_MISSION, this.m_RewardType.ToString()));
			this.timerLabel.text = string.Format(Localization.Get("REMAIN_TIME"), 23-remainTimer.Hours, 59-remainTimer.Minutes, 59-remainTimer.Seconds);
			if (23-remainTimer.Hours == 0 && 59-remainTimer.Minutes == 0 && 59-remainTimer.Seconds == 0) {
				this.SetOfferWallMission();
				break;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public void OnDoMission() {
		GameBase.Instance.topBarManager.OnTapJoy();
	}

	/// <summary>
	/// Marks the reward claimed before adding gold and saving, then switches the buttons to
	/// Complete; no timer restart is needed because the countdown only runs in DoMission.
	/// </summary>
	public void OnRewardGold() {
		GameBase.Instance.dataManager.characterData.SetDailyRewrardState(this.m_RewardType, true);
		GameBase.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, m_RewardGold);
		GameBase.Instance.dataManager.SaveCloud();

		string alertMent = string.Format(Localization.Get("GET_GOLD_VALUE_ALERT"), this.m_RewardGold);
		this.m_CurStateType = eStateType.Complete;
		GameBase.Instance.popupManager.CreateCommonPopup(this.gameObject, string.Empty, string.Empty
		                                                 , Localization.Get("COMMON_ALERT"), alertMent, Localization.Get("COMMON_OK"), string.Empty, false, true);
		this.SetStateBtns();
	}

	#region Support Function
	#endregion
	#endregion
}
