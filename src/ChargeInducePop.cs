/*
 * Offers rewarded videos and is opened by ChargeGoodsPop when that popup closes unused. It shares
 * the ChargePopMovAds count with ChargeGoodsPop, so videos from either popup count toward the same
 * cap of 5. OnVideoAD refuses with an alert once the cap is reached; a finished video grants gold
 * one frame later and refreshes the label.
 */
using UnityEngine;
using System.Collections;
using System;

public class ChargeInducePop : RPopupController {
	
	/// <summary>
	/// Gold per finished video, the same amount ChargeGoodsPop grants.
	/// </summary>
	private const string REWARD_VIDEO_AD = "60";
	private const string CHARGE_VIDEO_COUNT = "chargeVideoCount";
	private const int MAX_VIDEO_COUNT = 5;
	
	System.Action videoCompleteEvent;
	System.Action videoCancelEvent;
	
	public UILabel videoCountLabel;
	
	public override void OnOpenPopup() {
		base.OnOpenPopup();
		SetMovAdInfo();
		if(Singleton<GameBase>.Instance.sceneManager.curScene.curSceneType.Equals(CommonDefine.eScene.Scene_Main))
		{
			Singleton<GameBase>.Instance.SDKManager.iconAdView(false);
		}
	}
	
	public override void OnClosePopup() {
		base.OnClosePopup();
		if(Singleton<GameBase>.Instance.sceneManager.curScene.curSceneType.Equals(CommonDefine.eScene.Scene_Main))
		{
			Singleton<GameBase>.Instance.SDKManager.iconAdView(true);
		}
	}
	
	public void OnTNK ()
	{
		Singleton<GameBase>.Instance.topBarManager.OnTapJoy();
	}
	
	public void OnVideoAD ()
	{
		int videoCount = Singleton<GameBase>.Instance.dataManager.characterData.GetMissionCount(CommonDefine.eSpecialRewardType.ChargePopMovAds);
		// At 5 or more stored views the FREE_AD_ALERT popup is shown and no video is requested.
		if(videoCount >= MAX_VIDEO_COUNT)
		{
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject , string.Empty , string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("FREE_AD_ALERT"), Localization.Get("COMMON_OK"),string.Empty,false,false);
			return;
		}
		// Removing before adding keeps a repeated tap from stacking a second handler; both
		// callbacks remove them again.
		videoCompleteEvent -= VideoCompleteEvent;
		videoCancelEvent -= VideoCancelEvent;
		videoCompleteEvent += VideoCompleteEvent;
		videoCancelEvent += VideoCancelEvent;
		Singleton<GameBase>.Instance.SDKManager.DoShowVideo(videoCompleteEvent,videoCancelEvent);
	}
	
	private void SetMovAdInfo ()
	{
		int videoCount = Singleton<GameBase>.Instance.dataManager.characterData.GetMissionCount(CommonDefine.eSpecialRewardType.ChargePopMovAds);
		// INDUCE_FREE_AD receives the count and the cap, e.g. 3 and 5.
		string countStr = string.Format(Localization.Get("INDUCE_FREE_AD"),videoCount,MAX_VIDEO_COUNT);
		videoCountLabel.text = countStr;
	}
	
	private void VideoCompleteEvent () {
		videoCompleteEvent -= VideoCompleteEvent;
		videoCancelEvent -= VideoCancelEvent;
		
		StartCoroutine(GetReward());
	}

	private void VideoCancelEvent () {
		videoCompleteEvent -= VideoCompleteEvent;
		videoCancelEvent -= VideoCancelEvent;
	}
	
	
	
	private IEnumerator GetReward ()
	{
		// Waits one frame so the grant runs outside the SDK callback.
		yield return 0;
		
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold,REWARD_VIDEO_AD);
		string alertString = string.Format(Localization.Get("GET_GOLD"), REWARD_VIDEO_AD);
		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject , string.Empty , string.Empty, Localization.Get("COMMON_ALERT"), alertString, Localization.Get("COMMON_OK"),string.Empty,false,false);
		// Saves the shared count before the label is refreshed from it.
		Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.ChargePopMovAds,1);
		SetMovAdInfo();
	}
}
