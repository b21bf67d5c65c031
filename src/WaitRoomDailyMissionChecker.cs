/*
 * Toggles a new mark in the wait room when the daily offerwall mission is ready to claim. It reads
 * the same Mission_0 entry as the daily mission popup and rechecks on enable, on offerwall success
 * and on the check event the popup raises on close. It does not apply the daily reset itself.
 */
using UnityEngine;
using MelviRia;

public class WaitRoomDailyMissionChecker : MonoBehaviour {
	public GameObject newMark = null;

	/// <summary>
	/// Subscribes while enabled and checks at once; OnDisable removes both handlers, so a disabled
	/// object gets no callbacks.
	/// </summary>
	private void OnEnable() {
		EventManager.EVENT_DO_CHECK_DAILY_MISSION += this.EventMissionCheck;
		MiriRex.Event_OfferwallSuccess += OfferwallSuccess;
		CheckMissionComplete();
	}

	private void OnDisable() {
		EventManager.EVENT_DO_CHECK_DAILY_MISSION -= this.EventMissionCheck;
		MiriRex.Event_OfferwallSuccess -= OfferwallSuccess;
	}

	private void OfferwallSuccess(int _point) {
		CheckMissionComplete();
	}

	private void EventMissionCheck() {
		CheckMissionComplete();
	}

	private void CheckMissionComplete() {
		// Hidden first, then shown only when the offerwall count has reached MissionCount and the
		// reward is unclaimed, for example MissionCount 5, count 6 and no claim.
		this.newMark.SetActive(false);
		MelviRia.JSONObject dailyMissionData = GameBase.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/DailyMissionData", Global_Base.GetLanguageFileString_B()));
		MelviRia.JSONObject offerMission = dailyMissionData["DailyReward"]["Mission_0"];
		string missionType = offerMission["MissionType"].ToString().Trim('"');
		string missionCount = offerMission["MissionCount"].ToString().Trim('"');
		CommonDefine.eSpecialRewardType rewardType = (CommonDefine.eSpecialRewardType)System.Enum.Parse(typeof(CommonDefine.eSpecialRewardType), missionType);

		int offerMissionCount = GameBase.Instance.dataManager.characterData.GetMissionCount(CommonDefine.eSpecialRewardType.OfferWall);
		if (offerMissionCount >= int.Parse(missionCount) && !GameBase.Instance.dataManager.characterData.IsGetDailyReward(rewardType)) {
			this.newMark.SetActive(true);
		}
	}
}
