/*
 * Carries one reward row's type, raw prize text and JSON threshold list from SpecialRewardPop into
 * SetMissionUnit.
 */
using UnityEngine;
using MelviRia;
using System.Collections.Generic;

public class SpecialRewardInfo {
	public CommonDefine.eSpecialRewardType rewardType = CommonDefine.eSpecialRewardType.Undefine;
	public string rewardValue = "0";
	public List<MelviRia.JSONObject> missionCountList = new List<MelviRia.JSONObject>();
}
