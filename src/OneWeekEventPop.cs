using UnityEngine;
using MelviRia;
using static CommonDefine;
using System;

public class OneWeekEventPop : RPopupController
{
	public string inappKey;

	void OnEnable(){
		EventManager.EVENT_INAPP_BUY_COMPLETE += InAppSuccess;
	}
	
	void OnDisable(){
		EventManager.EVENT_INAPP_BUY_COMPLETE -= InAppSuccess;
	}

	/// <summary>
	/// Matches the purchase by mapping inappKey to its data key before comparing.
	/// </summary>
	void InAppSuccess(string _itemKey)
	{
		if(Singleton<GameBase>.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey(inappKey).Equals( _itemKey ) )
		{
		}
	}
}
