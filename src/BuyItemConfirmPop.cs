/*
 * Confirms a purchase. OK sends the caller's method name to sendMsgObject through SendMessage,
 * reports adjustKey when it is set, and closes. Cancel only closes.
 */
using UnityEngine;

public class BuyItemConfirmPop : RPopupController
{
	public UILabel itemNameLabel;
	public UILabel sellPriceLabel;
	public UISprite iconSprite;
	public UISprite frameSprite;
	public UISprite frameTagSprite;
	public UILabel originPriceLabel;
	public string adjustKey;
	
	public override void OnOpenPopup()
	{
		base.OnOpenPopup();
		// An empty or null text hides the original-price label; SpinOffItemUnit sets it to null
		// for spin-off items.
		originPriceLabel.gameObject.SetActive( !string.IsNullOrEmpty( originPriceLabel.text ) );

		iconSprite.MakePixelPerfect();
	}

	public override void OnClosePopup()
	{
		base.OnClosePopup();
	}

	public void OnOk()
	{
		sendMsgObject.SendMessage( sendMsgMethodName );

		if(!string.IsNullOrEmpty(adjustKey)) {
			MiriRex.Instance.SendRetention(adjustKey);
		}

		OnClosePopup();
	}

	public void OnCancel()
	{
		OnClosePopup();
	}
}
