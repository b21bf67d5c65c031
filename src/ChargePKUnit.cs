/*
 * Base for one in-app package button. Start loads the product info for inAppID and writes the
 * localized original and sale prices. OnSelectPK runs the purchase check, then starts the store
 * purchase for inAppID. Subclasses override IsCanBuyPK and CantBuyPKAlert to block a purchase and
 * explain why.
 */
using UnityEngine;
using System;

public class ChargePKUnit : MonoBehaviour
{
	public string inAppID = string.Empty;
    public GameObject[] buyStateOBj;
	public InAppGoodsInfo inappGoodsInfo;

    public UILabel originPriceLabel;
    public UILabel sellPriceLabel;
	public bool isUsePriceStringFormat = false;
	public bool isBuyOnceItem = false;

	public GameObject buyCompleteObj;

	void Start()
	{
		if (inappGoodsInfo == null) {
			return;
		}
		inappGoodsInfo.SetInAppGoodsInfo (inAppID);

		Debug.Log ("===========inAppID : " + inAppID);
		if (originPriceLabel != null) {
			Debug.Log("도드체 값이 뭐길래 :"+inappGoodsInfo.GetOriginPrice());
			// float.Parse normalizes the price text, so "1200.0" displays as 1200. Non-numeric
			// text throws.
			originPriceLabel.text = string.Format(Localization.Get("MONEY_CHAR"), float.Parse(inappGoodsInfo.GetOriginPrice()).ToString());

		}
		if (sellPriceLabel != null) {
			string moneyFormat = string.Empty;
			// BUY_MONEY_CHAR and MONEY_CHAR are alternative localized formats, chosen per unit by
			// this flag.
			if(isUsePriceStringFormat){
				moneyFormat = string.Format(Localization.Get("BUY_MONEY_CHAR"), float.Parse(inappGoodsInfo.GetSellPrice()).ToString());
			}
			else{
				moneyFormat = string.Format(Localization.Get("MONEY_CHAR"), float.Parse(inappGoodsInfo.GetSellPrice()).ToString());
			}
			sellPriceLabel.text = moneyFormat;
		}

		if (isBuyOnceItem) {
			CheckBuyOnce ();
		}
	}

	private void CheckBuyOnce()
	{
		GameBase.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey (inAppID);
		// The buy-complete marker appears when the data key lookup returns inAppID unchanged.
		if (inAppID.Equals(GameBase.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey (inAppID))) {
			buyCompleteObj.SetActive (true);
		}
	}

    public void OnSelectPK()
    {
		if(EventManager.EVENT_DOING_IN_CHARGE_POP != null){
			EventManager.EVENT_DOING_IN_CHARGE_POP ();
		}

		// With the base methods every purchase goes ahead. The loading indicator is shown before
		// the store call.
		bool canBuyPK = IsCanBuyPK ();
		if (!canBuyPK) {
			CantBuyPKAlert ();
			return;
		}

		GameBase.Instance.loadingObj.SetLoading (true);
        BecomeInappManager.Product tempPro = new BecomeInappManager.Product();
		GameBase.Instance.SDKManager.inAppManager.InAppPurchase (inAppID);
    }

	public virtual void CantBuyPKAlert()
	{
	}

	public virtual bool IsCanBuyPK()
	{
		return true;
	}

}
