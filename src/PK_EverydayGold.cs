/*
 * Everyday gold package button that shows either its bought or its buyable state object. The state
 * is set from the stored purchase state on enable and switches to bought when a purchase
 * completion event names its product. SaveShowItemTime records a display period from a duration
 * string.
 */
using UnityEngine;
using System;

public class PK_EverydayGold : ChargePKUnit
{
	private const string GET_REWARD_DAY = "pkRewardDay";

	public enum eItemBuyState{
		BuyComplete = 0,
		CanBuyItem,
		MAXCOUNT,
		Undefine
	}
		
	void OnEnable()
	{
		SetCheckBuyState ();
		EventManager.EVENT_INAPP_BUY_COMPLETE += InAppSuccess;
	}


	void OnDisable()
	{
		EventManager.EVENT_INAPP_BUY_COMPLETE -= InAppSuccess;
	}

	private void InAppSuccess(string _itemKey)
	{
		Debug.Log ("================InAppSuccess?? : "+ _itemKey);
		// The product key here is fixed in code rather than taken from inAppID.
		if (_itemKey.Equals (GameBase.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey ("ilzzin2_pk_glo_everygold"))) {
			SetBuyState(eItemBuyState.BuyComplete);
		}
	}

	public void SaveShowItemTime(string _itemKey, string _durationDate)
	{
		// Expects PREFIX_number: "DAY_3" saves 3 days and "HOUR_12" saves 12 hours. Any other
		// prefix leaves the type Undefine, and text without '_' throws.
		string[] tempSplitData = _durationDate.Split ('_');
		int durationValue = int.Parse (tempSplitData [1]);
		TimeCheckManager.eTimerType temp = TimeCheckManager.eTimerType.Undefine; 
		switch (tempSplitData[0]) {
			case "DAY":
				temp = TimeCheckManager.eTimerType.Day;
				break;
			case "HOUR":
				temp = TimeCheckManager.eTimerType.Hour;
				break;
		}

		GameBase.Instance.timeCheckManager.SaveLimitedDay (_itemKey,temp, durationValue, false);
	}
	
	public void SetCheckBuyState()
	{
		string prodKey = GameBase.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey (inAppID);
		bool isBuyCompleteItem = GameBase.Instance.SDKManager.inAppManager.GetIsBuyCompleteItem (prodKey);
		if (isBuyCompleteItem) {
			SetBuyState (eItemBuyState.BuyComplete);
		} else {
			SetBuyState(eItemBuyState.CanBuyItem);
		}
	}

	private void SetBuyState(eItemBuyState _stateObj)
	{
		for (int i = 0; i < buyStateOBj.Length; i++) {
			// Only the object whose index equals the enum value is active: 0 for bought, 1 for
			// buyable.
			buyStateOBj[i].SetActive(i.Equals((int)_stateObj));
		}
	}
}
