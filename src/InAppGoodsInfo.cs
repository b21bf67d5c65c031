/*
 * Reads one sale entry, chosen by inAppKey, from the current language's SellInfoData JSON.
 * SetInAppGoodsInfo must run before any getter, since they all index the loaded object.
 */
using UnityEngine;
using MelviRia;
using System;

public class InAppGoodsInfo : MonoBehaviour {
	private JSONObject inAppJsonObj;
	public string inAppKey;
	
	private int rewardItemIndex;
	
	private void OnEnable () {

		
	}
	
	public void SetInAppGoodsInfo (string _inAppKey) {
		inAppJsonObj = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/SellInfoData" , Global_Base.GetLanguageFileString_B() ));
		inAppKey = _inAppKey;
	}

	public int GetChargeValue (int itemIndex) {
		// Reads Items[itemIndex].GetValue; int.Parse throws if the text is not an integer.
		string chargeValueStr = ToString(GetCurJsonData()["Items"][itemIndex]["GetValue"]);
		return int.Parse(chargeValueStr);
	}

	public JSONObject GetCurJsonData () {
		return inAppJsonObj[inAppKey];
	}

	private string ToString (JSONObject _obj) {
		// Strips double quotes from both ends of the string value.
		return _obj.str.Trim(new char[] {'"'});
	}

	public string GetOriginPrice () {
		return ToString(GetCurJsonData()["OriginPrice_AOS"]);
	}

	public string GetSellPrice () {
		return ToString(GetCurJsonData()["SellPrice_AOS"]);
	}

	public bool IsRemoveADItem () {
		string removeAdStr = ToString(GetCurJsonData()["IsRemoveAD"]);
		// bool.Parse accepts only true or false, in any letter case, and throws otherwise.
		return bool.Parse(removeAdStr);
	}

	public string GetInAppKey () {
		return inAppKey;
	}
}
