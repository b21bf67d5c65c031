/*
 * Lists the stepped special rewards from the language's SpecialRewardData JSON. Opening builds one
 * SpecialRewardMissionUnit per entry of the SpecialReward array under specialRewardRoot, with
 * alternating bar sprites and no daily reset, then asks the grid to reposition; closing raises the
 * special-mission check event.
 */
using UnityEngine;
using MelviRia;

public class SpecialRewardPop : RPopupController {
	#region Enum
	#endregion

	#region EventAction
	#endregion

	#region Constance
	/// <summary>
	/// Row background sprites: even indexes get BAR_1 and odd ones BAR_2.
	/// </summary>
	private const string BAR_1 = "popup_p8_2_1";
	private const string BAR_2 = "popup_p8_2_2";
	#endregion
	
	#region Field
	#endregion
	
	#region Serialize Field
	public SpecialRewardMissionUnit missionUnit;
	public GameObject specialRewardRoot;
	public GameObject dailyRewardRoot;

	public UIGrid specialRewardGrid;
	public UIGrid dailyRewardGrid;
	#endregion

	#region System

	#endregion
	
	#region Function
	#region virtual function
	public override void OnOpenPopup () {
		base.OnOpenPopup ();
		CreateMissionList();
	}
	public override void OnClosePopup () {
		base.OnClosePopup ();
		EventManager.EVENT_DO_CHECK_SPECIAL_MISSION();
	}
	#endregion

	private void CreateMissionList() {
		MelviRia.JSONObject specialRewardData = GameBase.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/SpecialRewardData", Global_Base.GetLanguageFileString_B()));
		SpecialRewardInfo rewardInfo = new SpecialRewardInfo();
		//소모성 미션
		this.CreateUnitGroup(specialRewardData["SpecialReward"], this.specialRewardRoot, this.specialRewardGrid);
	}
	private void CreateUnitGroup(MelviRia.JSONObject _jsonData, GameObject _unitRootObj, UIGrid _grid, bool _checkDailyReset = false) {
		// One info object is reused for every row; this works because SetMissionUnit copies its
		// fields into the unit before the next iteration overwrites them.
		SpecialRewardInfo rewardInfo = new SpecialRewardInfo();
		for (int j=0; j<_jsonData.Count; ++j) {
			rewardInfo.rewardType = (CommonDefine.eSpecialRewardType)System.Enum.Parse(typeof(CommonDefine.eSpecialRewardType), _jsonData[j]["MissionType"].ToString().Trim('"'));
			rewardInfo.rewardValue = _jsonData[j]["RewardPrizeValue"].ToString();
			rewardInfo.missionCountList = _jsonData[j]["MissionCount"].list;
			
			SpecialRewardMissionUnit rewardUnit = Instantiate(this.missionUnit) as SpecialRewardMissionUnit;
			// Clone names are numbered from 1, for example "1_<type name> (Clone)" for the first
			// entry.
			rewardUnit.name = string.Format("{0}_{1} (Clone)", j+1, rewardInfo.rewardType);
			rewardUnit.transform.parent = _unitRootObj.transform;
			rewardUnit.transform.localScale = Vector3.one;
			rewardUnit.transform.localPosition = Vector3.zero;
			if (j%2 == 0)
				rewardUnit.SetMissionUnit(rewardInfo, BAR_1, _checkDailyReset);
			else
				rewardUnit.SetMissionUnit(rewardInfo, BAR_2, _checkDailyReset);
			}
		_grid.repositionNow = true;
	}
	#endregion
}
