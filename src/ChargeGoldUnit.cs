/*
 * Fills one gold purchase entry from a row index and an in-app key, and starts the purchase when
 * it is tapped. ChargeData is the row type read from XML for each entry.
 */
using UnityEngine;

public class ChargeGoldUnit : MonoBehaviour 
{

    private const string ICON_NAME = "item_p24_gold{0}";
        
    public UISprite iconSprite;

    public UILabel chargeValue;
    public UILabel priceLabel;
    public UILabel bonusLabel;
    public GameObject bonusGroup;

    int m_ChargeValue = 0;
    public InAppGoodsInfo goodsInfo; 

    public GameObject removeADLabel;

    public void SetGoldUnit(int _index, int _chargeValue, float _priceValue, int _bonusValue, string _InAppKey)
    {
        // This must run first, because the amount and price labels below are read from goodsInfo
        // after it is set from the key.
        goodsInfo.SetInAppGoodsInfo(_InAppKey);
   

        // The bonus group and its text apply only to a positive bonus. With 0, the group is hidden
        // and the label keeps whatever text it had.
        this.bonusGroup.SetActive(_bonusValue > 0);
        this.m_ChargeValue = _chargeValue;

        if (_bonusValue > 0)
        {
            this.bonusLabel.text = string.Format(Localization.Get("CHARGE_BONUS_POINT"), _bonusValue.ToString());
        }


        string _chargeValStr = "X{0}";
        this.chargeValue.text = string.Format(_chargeValStr, goodsInfo.GetChargeValue(0).ToString());
        Debug.Log("======GetSellPrice : " + goodsInfo.GetSellPrice());
        // GetSellPrice must return numeric text. Parsing and re-printing it drops trailing zeros,
        // e.g. "1.50" → "1.5".
        this.priceLabel.text = string.Format(Localization.Get("MONEY_CHAR"), float.Parse(goodsInfo.GetSellPrice()).ToString());
        // Indices are 0-based, but sprite names start at 1: index 0 → "item_p24_gold1".
        iconSprite.spriteName = string.Format(ICON_NAME, (_index + 1).ToString());



        removeADLabel.SetActive(SA.Common.Pattern.Singleton<BecomeAdPlugin>.Instance.isUseBecomeAd());
        
    }

    public void OnCharge()
    {
        EventManager.EVENT_DOING_IN_CHARGE_POP.Invoke();
        Singleton<GameBase>.Instance.SDKManager.inAppManager.InAppPurchase(goodsInfo.inAppKey);
       
    }
}

public class ChargeData
{
    public int ChargeValue;
    public float Price;
    public int BonusValue;
    public string InAPPKey = string.Empty;
    public string ADJustKey = string.Empty;

}
