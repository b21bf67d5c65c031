/*
 * Runs a tabbed popup for getting more goods, with offer buttons and a rewarded video that pays
 * gold. On open it subscribes to EVENT_DOING_IN_CHARGE_POP, hides the icon ad in the main scene,
 * resets the daily video count when due, shows the tab in selectChargeType and fills the video
 * counter. Every offer button and the video flow raise that event, which sets
 * m_IsDoingInChargePop. If the popup closes with the flag unset and the BecomeAd plugin is in use,
 * ChargeInducePop is opened.
 */
using UnityEngine;
using System.Collections;
using System;

public class ChargeGoodsPop : RPopupController {
	
	private const string CHARGE_VIDEO_COUNT = "chargeVideoCount";
	private const int MAX_VIDEO_COUNT = 5;
	private const string REWARD_VIDEO_AD = "60";
	private const string DAY_CHECK = "popMovAD";
	
	
	/// <summary>
	/// Tab shown on open; RGoodsManager.OpenChargeGoods sets it on the template before the copy is
	/// made, and its int value indexes tapUnit and tapGroupArr.
	/// </summary>
	public CommonDefine.eChargeType selectChargeType = CommonDefine.eChargeType.gold;
	public ChargeTapUnit[] tapUnit;
	public GameObject[] tapGroupArr;
	
	public GameObject commonGroup;
	
	System.Action videoCompleteEvent;
	System.Action videoCancelEvent;
	
	public UILabel videoCountLabel;
	public GameObject moveAdCompleteObj;
	
	public ChargeInducePop chargeInducePop;
	
	public UIGrid grid;
	public GameObject tapObj;

	private bool m_IsDoingInChargePop = false;
	
	private void SetPKVisible ()
	{
		// Only in the main scene is tapObj hidden, and the grid is told to lay out its remaining
		// children again.
		if(Singleton<GameBase>.Instance.sceneManager.curScene.curSceneType.Equals(CommonDefine.eScene.Scene_Main))
		{
			tapObj.SetActive(false);
			grid.repositionNow = true;
		}
	}
	
	public override void OnOpenPopup() {
		base.OnOpenPopup();
		EventManager.EVENT_DOING_IN_CHARGE_POP += EventDoingInChargePop;
		
		if(Singleton<GameBase>.Instance.sceneManager.curScene.curSceneType.Equals(CommonDefine.eScene.Scene_Main))
		{
			Singleton<GameBase>.Instance.SDKManager.iconAdView(false);
		}
		
		// Runs before SetMovAdInfo so a count reset for a new day is already stored when the label
		// is filled.
		InitOneDayEvent();
		SetActive(selectChargeType);
		SetMovAdInfo();
		SetPKVisible();
	}
	
	public override void OnClosePopup() {
		base.OnClosePopup();
		
		EventManager.EVENT_DOING_IN_CHARGE_POP -= EventDoingInChargePop;
		
		if(Singleton<GameBase>.Instance.sceneManager.curScene.curSceneType.Equals(CommonDefine.eScene.Scene_Main))
		{
			Singleton<GameBase>.Instance.SDKManager.iconAdView(true);
		}
		
		if (!m_IsDoingInChargePop && SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.isUseBecomeAd ()) {
			Singleton<GameBase>.Instance.popupManager.OpenPopupForce(chargeInducePop,false);
		}
	}
	
	private void EventDoingInChargePop () {
		m_IsDoingInChargePop = true;
	}

	private void InitOneDayEvent () {
		
		// When the check for DAY_CHECK returns true, a new one-day limit is saved under that key
		// and the ChargePopMovAds count is reset, so the daily cap starts over.
		bool isCheckDay = Singleton<GameBase>.Instance.timeCheckManager.IsPastLimitedDayCheck(DAY_CHECK, true);
		if(isCheckDay)
		{
			Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay(DAY_CHECK,TimeCheckManager.eTimerType.Day,1,false);
			Singleton<GameBase>.Instance.dataManager.characterData.ResetRewardMissionCount(CommonDefine.eSpecialRewardType.ChargePopMovAds);
		}
	}
	
	private void SetMovAdInfo ()
	{
		int videoCount = Singleton<GameBase>.Instance.dataManager.characterData.GetMissionCount(CommonDefine.eSpecialRewardType.ChargePopMovAds);
		string countStr = string.Format(Localization.Get("REWARD_COUNT_TYPE2"),videoCount , MAX_VIDEO_COUNT);
		videoCountLabel.text = countStr;
		// With MAX_VIDEO_COUNT at 5, a count of 5 or more shows the completion object (e.g. 5/5);
		// below that it stays hidden.
		moveAdCompleteObj.SetActive(videoCount>=MAX_VIDEO_COUNT);
	}
	
	/// <summary>
	/// Shows the tab unit and group whose index equals the type's int value and hides all others;
	/// for value 1 only tapUnit[1] and tapGroupArr[1] are shown and commonGroup follows
	/// tapUnit[1].isUseCommonGroup. tapGroupArr needs at least as many entries as tapUnit.
	/// </summary>
	public void SetActive (CommonDefine.eChargeType _chargeType) {
		for (int i = 0; i < tapUnit.Length; i++) {
			tapUnit[i].SetTapState(i.Equals((int)_chargeType));
			tapGroupArr[i].SetActive(i.Equals((int)_chargeType));
			if (i.Equals((int)_chargeType)) {
				commonGroup.SetActive(tapUnit[i].isUseCommonGroup);
			}
			
		}
	}
	
	public void OnSelectChargeTap (CommonDefine.eChargeType _chargeType, bool _isUseCommonGroup) {
		Debug.Log("_isUseCommonGroup : " + _isUseCommonGroup);
		// SetActive then sets commonGroup again from the matching tab unit, so this argument only
		// stays in effect when no index matches _chargeType.
		commonGroup.SetActive(_isUseCommonGroup);
		SetActive(_chargeType);
	}
	
	/// <summary>
	/// Each offer button hands off to topBarManager, then raises EVENT_DOING_IN_CHARGE_POP so
	/// closing this popup does not open the induce popup.
	/// </summary>
	public void OnTNK () {
		Singleton<GameBase>.Instance.topBarManager.OnTNK();
		EventManager.EVENT_DOING_IN_CHARGE_POP ();
	}
	public void OnAdPop () {
		Singleton<GameBase>.Instance.topBarManager.OnAdPop();
		EventManager.EVENT_DOING_IN_CHARGE_POP ();
	}
	public void OnNAS () {
		Singleton<GameBase>.Instance.topBarManager.OnNAS();
		EventManager.EVENT_DOING_IN_CHARGE_POP ();
	}
	public void OnTapJoy () {
		Singleton<GameBase>.Instance.topBarManager.OnTapJoy();
		EventManager.EVENT_DOING_IN_CHARGE_POP ();
	}
	
	public void OnVideoAD ()
	{
		// Handlers are removed before they are added and removed in either callback, so a repeated
		// tap before a callback does not stack another handler.
		videoCompleteEvent -= VideoCompleteEvent;
		videoCancelEvent -= VideoCancelEvent;
		videoCompleteEvent += VideoCompleteEvent;
		videoCancelEvent += VideoCancelEvent;
		Singleton<GameBase>.Instance.SDKManager.DoShowVideo(videoCompleteEvent,VideoCancelEvent);
		// Raised right after the request, so the popup counts as used even if the video is then
		// cancelled.
		EventManager.EVENT_DOING_IN_CHARGE_POP ();
	}
	
	private void VideoCompleteEvent () {
		videoCompleteEvent -= VideoCompleteEvent;
		videoCancelEvent -= VideoCancelEvent;
		
		
		StartCoroutine(GetReward());
		EventManager.EVENT_DOING_IN_CHARGE_POP ();
	}

	private void VideoCancelEvent () {
		videoCompleteEvent -= VideoCompleteEvent;
		videoCancelEvent -= VideoCancelEvent;
	}
	
	private IEnumerator GetReward ()
	{
		// Defers the grant by one frame, out of the SDK callback's call stack.
		yield return 0;
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold,REWARD_VIDEO_AD);
		string alertString = string.Format(Localization.Get("GET_GOLD"), REWARD_VIDEO_AD);
		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject , string.Empty , string.Empty, Localization.Get("COMMON_ALERT"), alertString, Localization.Get("COMMON_OK"),string.Empty,false,false);
		// Saves the ChargePopMovAds count, which ChargeInducePop shares, then SetMovAdInfo
		// re-reads it so the label and completion mark update.
		Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.ChargePopMovAds,1);
		SetMovAdInfo();
	}

}
