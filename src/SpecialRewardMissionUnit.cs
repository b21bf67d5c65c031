/*
 * Shows one stepped reward row: a list of mission-count thresholds, each paying the same gold
 * value once reached. SetMissionUnit stores the row data, optionally applies the daily reset,
 * shows the video button for MovAds rows and calls SetUnitInfo. SetUnitInfo reads the claimed-step
 * count and mission count from characterData to choose the current threshold, labels, progress and
 * sprites, and sets m_IsCompleteMission. OnGetCompleteReward pays only while that flag is set and
 * then redraws; a finished video also redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using MelviRia;

public class SpecialRewardMissionUnit : MonoBehaviour {
	#region Enum
	/// <summary>
	/// notComplete and complete are 0 and 1 and index completeStateSpriteName and
	/// goldStateSpriteName, so both arrays need those two entries in this order.
	/// </summary>
	enum eCompleteState {
		notComplete,
		complete,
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
	public UISprite missionStateSprite;
	public UISprite goldStateSprite;
	public UILabel missionTitleLabel;
	public UILabel missionCountLabel;
	public UIProgressBar missionRateProgress;
	public UILabel rewardPrizeLabel;
	public GameObject rewardCompleteGroup;
	public GameObject missionGroup;
	public string[] completeStateSpriteName;
	public string[] goldStateSpriteName;
	#endregion

	/// <summary>
	/// Set by SetUnitInfo and the only gate in OnGetCompleteReward, so a claim works only after a
	/// redraw found the current threshold reached.
	/// </summary>
	bool m_IsCompleteMission = false;

	#region System

	#endregion

	#region Event Function
	#endregion
	
	#region Function
	#region virtual function
	#endregion

	public UISprite backSprite;
	public GameObject showVideoAdBtn;
	
	CommonDefine.eSpecialRewardType m_RewardType = CommonDefine.eSpecialRewardType.Undefine;
	string m_RewardValue = "0";
	List<MelviRia.JSONObject> m_MissionCountList = new List<MelviRia.JSONObject>();
	/// <summary>
	/// The prize text has its JSON quotes trimmed here. The daily reset follows the daily mission
	/// popup but clears only the counts, not a claimed flag, and runs only when _checkDailyReset is
	/// true.
	/// </summary>
	public void SetMissionUnit(SpecialRewardInfo _rewardInfo, string _backSprite, bool _checkDailyReset) {
		this.m_RewardType = _rewardInfo.rewardType;
		this.m_RewardValue = _rewardInfo.rewardValue.Trim('"');
		this.m_MissionCountList = _rewardInfo.missionCountList;
		this.backSprite.spriteName = _backSprite;
		if (_checkDailyReset) {
			if (!GameBase.Instance.timeCheckManager.IsSavedLimitedDay(string.Format(DAILY_REWARD_MISSION, m_RewardType))) {
				GameBase.Instance.timeCheckManager.SaveLimitedDay(string.Format(DAILY_REWARD_MISSION, m_RewardType), TimeCheckManager.eTimerType.Day, 1);
			}

			bool isPastTimer = GameBase.Instance.timeCheckManager.IsPastLimitedDay(string.Format(DAILY_REWARD_MISSION, m_RewardType));
			if (isPastTimer) {
				GameBase.Instance.timeCheckManager.SaveLimitedDay(string.Format(DAILY_REWARD_MISSION, m_RewardType), TimeCheckManager.eTimerType.Day, 1);
				
				GameBase.Instance.dataManager.characterData.ResetSpecialRewardMissionCount(m_RewardType);
				GameBase.Instance.dataManager.characterData.ResetRewardMissionCount(m_RewardType);
			}
		}

		this.showVideoAdBtn.SetActive(_rewardInfo.rewardType.Equals(CommonDefine.eSpecialRewardType.MovAds));
		this.SetUnitInfo();
	}
	
	private void SetUnitInfo() {
		// Claimed steps, clamped so a negative value reads as zero and indexes the first
		// threshold.
		int specialRewardCount = GameBase.Instance.dataManager.characterData.GetSpecialRewardCompleteCount(m_RewardType);
		if (specialRewardCount <= 0)
			specialRewardCount = 0;

		// Complete once every threshold has been claimed, for example thresholds [5, 10, 20] with
		// 3 claims.
		bool isComplete = specialRewardCount >= this.m_MissionCountList.Count;

		this.rewardCompleteGroup.SetActive(isComplete);
		if (isComplete) {
			// In a finished row the last threshold drives the rate, title and count label.
			int lastMissionValue = System.Convert.ToInt32(this.m_MissionCountList[m_MissionCountList.Count - 1].ToString());
			float missionUnitRate = GameBase.Instance.dataManager.characterData.GetMissionCount(this.m_RewardType) / System.Convert.ToSingle(lastMissionValue);

			string missionTitle = string.Format("SPECIAL_REWARD_{0}", m_RewardType);
			this.missionTitleLabel.text = string.Format(Localization.Get(missionTitle), this.m_MissionCountList[m_MissionCountList.Count-1]);
			
			int missionCount = System.Math.Min(GameBase.Instance.dataManager.characterData.GetMissionCount(this.m_RewardType), System.Convert.ToInt32(lastMissionValue));
			this.missionCountLabel.text = string.Format(Localization.Get("REWARD_COUNT"), missionCount, this.m_MissionCountList[m_MissionCountList.Count-1]);
			this.rewardPrizeLabel.text = m_RewardValue;
			
			this.m_IsCompleteMission = missionCount >= lastMissionValue;
			eCompleteState completeState = (this.m_IsCompleteMission ? eCompleteState.complete : eCompleteState.notComplete);
			// Every step is claimed, so nothing further can be claimed from this row.
			this.m_IsCompleteMission = false;
			this.missionRateProgress.value = missionUnitRate;
			this.missionStateSprite.spriteName = this.completeStateSpriteName[(int)completeState];
			this.goldStateSprite.spriteName = this.goldStateSpriteName[(int)completeState];
		}
		else {
			// Index of the next unclaimed threshold, always below Count here. Example: thresholds
			// [5, 10, 20], one claim and a mission count of 12 give threshold 10, rate 1.2, a
			// count label of 12 against 10, and a claimable row.
			int missionUnitCount = System.Convert.ToInt32(this.m_MissionCountList[specialRewardCount].ToString());
			float missionUnitRate = GameBase.Instance.dataManager.characterData.GetMissionCount(this.m_RewardType) / System.Convert.ToSingle(missionUnitCount);

			string missionTitle = string.Format("SPECIAL_REWARD_{0}", m_RewardType);
			this.missionTitleLabel.text = string.Format(Localization.Get(missionTitle), this.m_MissionCountList[specialRewardCount]);
			
			int lastMissionValue = System.Convert.ToInt32(this.m_MissionCountList[m_MissionCountList.Count-1].ToString());
			// The shown count is capped by the last threshold, not the current one, so it can
			// exceed the shown target as in the example above.
			int missionCount = System.Math.Min(GameBase.Instance.dataManager.characterData.GetMissionCount(this.m_RewardType), lastMissionValue);
			this.missionCountLabel.text = string.Format(Localization.Get("REWARD_COUNT"), missionCount, this.m_MissionCountList[specialRewardCount]);
			this.rewardPrizeLabel.text = m_RewardValue;
			
			this.m_IsCompleteMission = GameBase.Instance.dataManager.characterData.GetMissionCount(this.m_RewardType) >= missionUnitCount;
			
			eCompleteState completeState = (this.m_IsCompleteMission ? eCompleteState.complete : eCompleteState.notComplete);
			this.missionRateProgress.value = missionUnitRate;
			this.missionStateSprite.spriteName = this.completeStateSpriteName[(int)completeState];
			this.goldStateSprite.spriteName = this.goldStateSpriteName[(int)completeState];
		}
	}

	/// <summary>
	/// Pays the gold, saves the claim through characterData, alerts, then redraws so the row
	/// follows the stored claim count.
	/// </summary>
	public void OnGetCompleteReward() {
		if (!this.m_IsCompleteMission)
			return;
		
		GameBase.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, m_RewardValue);
		GameBase.Instance.dataManager.characterData.SaveSpecialRewardGetCount(m_RewardType);

		string alertMent = string.Format(Localization.Get("GET_GOLD"), this.m_RewardValue.ToString());
		GameBase.Instance.popupManager.CreateCommonPopup(this.gameObject, string.Empty, string.Empty
		                                                 , Localization.Get("COMMON_ALERT"), alertMent, Localization.Get("COMMON_OK"), string.Empty, false, false);
		this.SetUnitInfo();
	}


	System.Action eventShowVideoComplete;
	System.Action eventShowVideoCancel;
	/// <summary>
	/// Removing before adding keeps repeated taps from stacking handlers; the delegates are passed
	/// by value, so the SDK keeps them as they were at the call.
	/// </summary>
	public void OnShowVideoAds() {
		this.eventShowVideoComplete -= EventShowVideoComplete;
		this.eventShowVideoCancel -= EventShowVideoCancel;
		this.eventShowVideoComplete += EventShowVideoComplete;
		this.eventShowVideoCancel += EventShowVideoCancel;
		
		GameBase.Instance.SDKManager.DoShowVideo(eventShowVideoComplete, eventShowVideoCancel);
	}
	
	/// <summary>
	/// Either outcome unsubscribes both handlers; only completion redraws the row.
	/// </summary>
	private void EventShowVideoCancel () {
		this.eventShowVideoComplete -= EventShowVideoComplete;
		this.eventShowVideoCancel -= EventShowVideoCancel;
	}
	
	private void EventShowVideoComplete () {
		this.eventShowVideoComplete -= EventShowVideoComplete;
		this.eventShowVideoCancel -= EventShowVideoCancel;

		this.SetUnitInfo();
	}
	#endregion
}
