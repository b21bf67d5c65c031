/*
 * Shows one gotya ticket offer and sells it for gold. SetGotyaUnit fills the labels and stores the
 * amount and price. OnCharge checks whether the player can afford it and opens a confirmation
 * popup. That popup's confirm leads to OnChargeOK, which grants the tickets, takes the gold and
 * opens the reward popup.
 */
using UnityEngine;

public class ChargeGotyaUnit : MonoBehaviour
{
    private const string ICON_NAME = "item_p24_ticket{0}";
    public UISprite iconSprite;
    public UILabel chargeLabel;
    public UILabel priceLabel;
    public UILabel bonusTitleLabel;
    public UILabel bonusValueLabel;
    public GameObject deleteAdObj;
    public GameObject bonusObj;
    public GetEventItemRewardPop rewardPop;
	
    private int m_ChargeValue;
    private float m_PriceValue;
	private string m_adjustKey;
	public ChargeGoodsPop m_ChargeGoodsPop;

    public void SetGotyaUnit(int _index, int _chargeValue, 
		float _priceValue, int _bonusValue, string _adJustKey, ChargeGoodsPop _ChargeGoodsPop)
    {
        // Sprite names are 1-based, so index 0 shows item_p24_ticket1.
        iconSprite.spriteName = string.Format(ICON_NAME, _index + 1);
        chargeLabel.text = string.Format("X{0}", _chargeValue.ToString());
        priceLabel.text = _priceValue.ToString();
        bonusObj.SetActive(0 < _bonusValue);
        // The stored amount includes the bonus. A charge of 10 with a bonus of 2 grants 12
        // tickets, and the confirmation and reward texts show 12.
        m_ChargeValue = _chargeValue + _bonusValue;
        m_PriceValue = _priceValue;
		m_adjustKey = _adJustKey;
		m_ChargeGoodsPop = _ChargeGoodsPop;

        if (0 < _bonusValue)
        {
            bonusTitleLabel.text = string.Format(Localization.Get("CHARGE_BONUS_COUNT"), _bonusValue);
            bonusValueLabel.text = string.Format(Localization.Get("CHARGE_BONUS_VALUE"), _bonusValue);
        }
    }

    public void OnCharge()
    {
        GameBase.Instance.goodsManager.isShowChargeGold = false;
        bool isCanBuy = GameBase.Instance.goodsManager.IsCanBuyValue(m_PriceValue.ToString(), true, m_ChargeGoodsPop);
        if (isCanBuy){
            string _chargeAlert = string.Format(Localization.Get("BUY_GOTYA_ALERT"), m_ChargeValue, m_PriceValue);
            // The string OnChargeOK is passed with this gameObject as the confirm callback of the
            // popup.
            GameBase.Instance.popupManager.CreateCommonPopup(gameObject, "OnChargeOK", string.Empty,
                Localization.Get("COMMON_ALERT"), _chargeAlert, Localization.Get("COMMON_OK"), Localization.Get("COMMON_CANCEL"), false, false);
        }
    }

    public void OnChargeOK()
    {
        EventManager.EVENT_DOING_IN_CHARGE_POP();
        GameBase.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.GotyaTicket, m_ChargeValue.ToString());
        // Gold is taken by adding a negated value, so a price of 300 is passed as "-300".
        GameBase.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, (m_PriceValue * -1f).ToString());
        MiriRex.Instance.SendBuy(string.Format(Localization.Get("TICKET_GET_COUNT"), m_ChargeValue));

        rewardPop.iconSpriteName = "ticket_0";
        rewardPop.itemDesc = Localization.Get("GOTYA_CHARGE_COMPLETE");
        rewardPop.getItemInfo = string.Format(Localization.Get("TICKET_GET_COUNT"), m_ChargeValue);
        GameBase.Instance.popupManager.OpenPopupForce(rewardPop);
    }
}
