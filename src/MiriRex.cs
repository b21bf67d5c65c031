/*
 * Coordinates offerwall providers and analytics reporting from one scene component. After a
 * one-second delay it creates child objects carrying an Adpopcorn handler and a Tapjoy handler,
 * both initialized with a user id kept in PlayerPrefs. The show methods route requests to those
 * handlers, choosing providers by a name from QuavaVia. Handlers report earned points back through
 * a static event, and the Send methods forward events to the Adbrix plugin.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiriRex : MonoBehaviour {
	
	/// <summary>
	/// Static, so subscribers stay attached until they remove themselves; each call carries the
	/// number of points granted.
	/// </summary>
	public static event Action<int> Event_OfferwallSuccess;
	
	public static MiriRex Instance {
		get {
			// Searches the scene only while no instance is cached, and returns null if none
			// exists.
			if(_instance == null) {
				_instance = (MiriRex)FindObjectOfType(typeof(MiriRex));
			}
			return _instance;
		}
	}
	private static MiriRex _instance;

	private AdpopcornHandler _adpopcornHandler;
	private TapjoyHandler _tapjoyHandler;
	
	public bool GivePointForUser(int point) {
		// Returns true only when at least one listener received the points; the Tapjoy handler
		// spends its balance only then.
		if(Event_OfferwallSuccess != null) {
			Event_OfferwallSuccess(point);
			return true;
		}
		return false;
	}
	
	
	GameObject AddChildObject(string componentName) {
		GameObject childObject = new GameObject();

		childObject.transform.parent = gameObject.transform;
		childObject.name = componentName;
		return childObject;
	}
	
	IEnumerator Start() {
		// Handlers stay null until this delay ends, so the show methods need Start to have
		// finished.
		yield return new WaitForSeconds(1f);

		string userId = getUserId();
		_adpopcornHandler = AddChildObject("AdpopcornHandler").AddComponent<AdpopcornHandler>();
		_adpopcornHandler.InitOfferwall(userId);
		
		_tapjoyHandler = AddChildObject("TapjoyHandler").AddComponent<TapjoyHandler>();
		_tapjoyHandler.InitOfferwall(userId);
	}
	
	public void ShowPopup(string popupKey) {
		_adpopcornHandler.ShowPopup (popupKey);
	}
	
	public void ShowOfferwall1() {
		string offerwallName = MelviRia.QuavaVia.Instance.getOfferwall();
		// Case-insensitive match: with "tnk", ShowOfferwall1 opens Tnk and ShowOfferwall2 opens
		// Adpopcorn; with any other name the two swap.
		if (offerwallName.ToUpper().Equals("TNK"))
		{
			ShowOfferwallTnk ();
		}
		else
		{
			ShowOfferwallAdpopcorn ();
		}
	}
	
	public void ShowOfferwall2() {
		string offerwallName = MelviRia.QuavaVia.Instance.getOfferwall();
		if (offerwallName.ToUpper().Equals("TNK"))
		{
			ShowOfferwallAdpopcorn ();
		}
		else
		{
			ShowOfferwallTnk ();
		}
	}
	
	public void ShowOfferwall3() {
		ShowOfferwallNas ();
	}
	
	public void ShowOfferwall4() {
		ShowOfferwallTapjoy ();
	}
	
	public void ShowOfferwallTnk() {
	}
	
	public void ShowOfferwallAdpopcorn() {
		_adpopcornHandler.ShowOfferwall();
	}
	
	public void ShowOfferwallNas() {
	}
	
	public void ShowOfferwallTapjoy() {
		_tapjoyHandler.ShowOfferwall();
	}

	public void SendFirstTimeExperience(string name) {
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name);
	}
	
	public void SendFirstTimeExperience(string name, string param) {
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name, param);
	}
	
	public void SendBuy(string name) {
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy(name);
	}
	
	public void SendBuy(string name, string param) {
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy(name, param);
	}
	
	public void SendInappPurchase(string _strName, double _dwPrice, int _iQuantity, string _strCurrency = "KRW") {
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase("", "", _strName, _dwPrice, _iQuantity, _strCurrency, "");
	}
	
	public void SendRetention(string name) {
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(name);
	}
	
	public void SendRetention(string name, string param) {
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(name, param);
	}

	public string getUserId() {
		// The id is created once, saved immediately and reused on later launches, so both
		// offerwalls see the same user.
		string USERID = PlayerPrefs.GetString("SYSTEM_GUID", "");
		if(USERID.Length == 0) {
			USERID = Guid.NewGuid().ToString();
			PlayerPrefs.SetString("SYSTEM_GUID", USERID);
			PlayerPrefs.Save();
		}
		return USERID;
	}
}
