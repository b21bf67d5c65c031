/*
 * Keeps the charge popup's gold and gotya ticket labels current. It shows the goods manager's
 * values when enabled, then follows change events until disabled.
 */
using UnityEngine;

public class ChargePopGoodsInfo : MonoBehaviour
{

    public UILabel goldLabel;
    public UILabel gotyaTicketLabel;
	private string changeGoldVaule;

	// Use this for initialization
	void OnEnable()
	{
		// Subscriptions are removed in OnDisable, so a hidden popup gets no updates and re-reads
		// the values on its next enable.
		EventManager.EVENT_CANBUYVALUE += OnEventSetGold;
        EventManager.EVENT_CANGOTYAVALUE += OnEventSetGotyaTicket;
		SetGoodsLabel ();
	}

	void OnDisable()
	{
		EventManager.EVENT_CANBUYVALUE -= OnEventSetGold;
        EventManager.EVENT_CANGOTYAVALUE -= OnEventSetGotyaTicket;
	}

	private void SetGoodsLabel()
	{
		goldLabel.text = GameBase.Instance.goodsManager.canBuyValue;
        gotyaTicketLabel.text = GameBase.Instance.goodsManager.canGotyaValue;
	}

	public void OnEventSetGold( string _changeValue, string _totalValue)
	{
		// Only the total is displayed; the change amount is kept in changeGoldVaule.
		goldLabel.text = _totalValue;
		changeGoldVaule = _changeValue;
	}

    public void OnEventSetGotyaTicket(string _changeValue, string _totalValue)
	{
        gotyaTicketLabel.text = _totalValue;
	}
}
