/*
 * Handles coupon entry. Opening shows the test button only in test mode and hides the icon ad;
 * closing shows the ad again. OK checks reachability and a coupon user ID, then passes the code to
 * CouponManager, closes the popup and shows the loading indicator. If a check fails, an alert
 * appears and the popup stays open.
 */
using UnityEngine;
using System.Collections.Generic;

public class CouponPop : RPopupController
{
	public GameObject testObj;
	
	public override void OnOpenPopup()
	{
		base.OnOpenPopup();

		testObj.SetActive(Singleton<GameBase>.Instance.isTestMode);
		Singleton<GameBase>.Instance.SDKManager.iconAdView(false);
	}

	public void OnTest()
	{
		// The test path builds one reward entry, with data index 7 and value 1000, and runs
		// SetRewardItem as a coroutine.
		List<RewardItemInfo> list = new List<RewardItemInfo>();
		RewardItemInfo item = new RewardItemInfo();
		item.canGetDataIndex = 7;
		item.getValue = 1000;
		item.itemDesc = string.Empty;
		list.Add(item);

		StartCoroutine(Singleton<GameBase>.Instance.dataManager.goodsData.SetRewardItem(list));
	}

	public override void OnClosePopup()
	{
		base.OnClosePopup();
		Singleton<GameBase>.Instance.SDKManager.iconAdView(true);
	}
	
	public void OnCancel()
	{
		OnClosePopup();
	}
	
	public void OnOK( string _inputString )
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			// When the network is reachable but there is no coupon user ID, a NETWORK_FAIL alert
			// appears and the popup stays open.
			if(string.IsNullOrEmpty(Singleton<CouponID>.Instance.UserID))
			{
				Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("NETWORK_FAIL"), Localization.Get("COMMON_OK"), string.Empty, false, false);
			}
			else
			{
				Singleton<CouponManager>.Instance.CouponCheck( _inputString );
				// The popup closes and the loading indicator turns on right after CouponCheck is
				// called.
				OnClosePopup();

				Singleton<GameBase>.Instance.loadingObj.SetLoading(true);
			}
		} 
		else 
		{
			// With no connection, a NETWORK_CHECK_ALERT alert appears and the popup stays open.
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("NETWORK_CHECK_ALERT"), Localization.Get("COMMON_OK"), string.Empty, false, false);
		}
	}
}
