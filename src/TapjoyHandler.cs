/*
 * Drives the Tapjoy offerwall and turns its currency balance into game points. ShowOfferwall
 * requests placement content, and the success callback shows it. Dismissal queries the balance,
 * and the balance callback hands points to MiriRex and then spends them on the Tapjoy side.
 * Listeners are attached only while the component is enabled.
 */
using System;
using UnityEngine;
using TapjoyUnity;
using MelviRia;

public class TapjoyHandler : MonoBehaviour {
	public TJPlacement offerwallPlacement;
	
	public void InitOfferwall(string userId) {
		if(offerwallPlacement == null) {
			// Created only if none exists yet; HandleConnectSuccess replaces it unconditionally.
			offerwallPlacement = TJPlacement.CreatePlacement(QuavaVia.Instance.OfferwallTapjoyPlacementName);
		}
	}
	
	public void ShowOfferwall() {
		offerwallPlacement.RequestContent();
	}
	
	void OnEnable()
	{
		// Add Tapjoy event listeners
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;

		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
	}   
	
	
	void OnDisable()
	{
		// Remove Tapjoy event listeners
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
		
		TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
		TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
	}

	#region Tapjoy callbacks
	public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
	{
		// If no listener takes the points, the balance is left unspent, so a later balance check
		// can grant it again.
		if (balance > 0 && MiriRex.Instance.GivePointForUser(balance))
		{
			// Spend virtual currency from Tapjoy points
			MiriRex.Instance.SendRetention("Tapjoy");
			Tapjoy.SpendCurrency(balance);
		}
	}
	
	public void HandlePlacementRequestSuccess(TJPlacement placement)
	{
		// The static event fires for every placement, so only the offerwall placement is shown.
		if (placement.IsContentAvailable() && (placement.GetName().Equals(QuavaVia.Instance.OfferwallTapjoyPlacementName) ))
		{
			placement.ShowContent();	
		}

	}
	
	public void HandlePlacementContentDismiss(TJPlacement placement)
	{
		Tapjoy.GetCurrencyBalance();
	}
	
	public void HandleConnectSuccess()
	{
		offerwallPlacement = TJPlacement.CreatePlacement(QuavaVia.Instance.OfferwallTapjoyPlacementName);
	}
	#endregion
}
