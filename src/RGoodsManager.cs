/*
 * Keeps the player's gold, gacha ticket, album key and boy ticket counts as numeric strings saved
 * through dataManager. SetGoodsValue adds a signed amount to a count, or sets it for boy tickets;
 * the property setters save the result, clamping gold and ticket counts at zero. Gold, gacha and
 * album key changes raise events carrying the change and the new total. For a gold shortage,
 * IsCanBuyValue can show a confirmation popup whose OK goes to OpenGoldChargePopup, which opens
 * ChargeGoodsPop or switches the remembered one to the gold tab.
 */
using UnityEngine;
/// <summary>
/// 모든 재화 담당
/// /// example ) Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold,"999");
/// </summary>
public class RGoodsManager : MonoBehaviour
{
    public const string CAN_BUY_VALUE = "CanBuyValue";
    public const string CAN_GOTYA_VALUE = "CanGotyaValue";
    public const string CAN_OPEN_KEY_VALUE = "CanOpenKeyValue";

	public const string BOY_TICKET_VALUE = "boyTicketCount";
	
	public ChargeGoodsPop goodsPop;
	
	[SerializeField]
	private GoodsContents m_GoodsContentsArr;
	private ChargeGoodsPop m_ChargeGoodPop;
	/// <summary>
	/// -1 marks a value not read yet. Only canOpenKeyValue's getter relies on it, loading from
	/// dataManager while the cached value is below zero; the other getters reload on every read.
	/// </summary>
	private string m_CanBuyValue = "-1";
	private string m_CanGotyaValue = "-1";
	private string m_CanOpenKeyValue = "-1";
	private string m_BoyTicketValue = "-1";

	/// <summary>
	/// Chooses what OpenGoldChargePopup does: true opens a new charge popup, false switches
	/// m_ChargeGoodPop to the gold tab. It is set back to true after each call.
	/// </summary>
	public bool isShowChargeGold = true;
	
	void Start ()
	{
	}
	
	void InitGoodsContents ()
	{
	}
	
	void OnEnable ()
	{
		EventManager.EVENT_CANOPENKEYVALUE += ActionCanOpenKey;
		EventManager.EVENT_CANGOTYAVALUE += ActionCanGotyaValue;
		EventManager.EVENT_CANBUYVALUE += ActionCanBuyValue;
	}
	
	void OnDisable ()
	{
		EventManager.EVENT_CANOPENKEYVALUE -= ActionCanOpenKey;
		EventManager.EVENT_CANGOTYAVALUE -= ActionCanGotyaValue;
		EventManager.EVENT_CANBUYVALUE -= ActionCanBuyValue;
	}
	
	private void ActionCanBuyValue (string _changeValue, string _totalValue) {
	}
	
	private void ActionCanOpenKey (string _value , string _gotyaValue) {
	}
	
	private void ActionCanGotyaValue (string _value , string _gotyaValue) {
	}
	
	/// <summary>
	/// 전체 재화 step 업데이트 
	/// </summary>
	public void SetGoodsValue (CommonDefine.eGoodsType _goodsType , string _value) {
		Debug.LogFormat("===========goodsType : {0}\t/\tvalue : {1}", _goodsType, _value);
		// _value is a change, not a total, for every type except BoyTicket; types not listed are
		// ignored.
		switch (_goodsType) {
			case CommonDefine.eGoodsType.Gold: 
				OnSetCanBuyValue(_value);
				break;
			case CommonDefine.eGoodsType.GotyaTicket:
				OnSetCanGotyaValue(_value);
				break;
			case CommonDefine.eGoodsType.AlbumKey:
				OnSetCanOpenKeyValue(_value);
				break;
			case CommonDefine.eGoodsType.BoyTicket:
				OnSetBoyTicketValue(_value);
				break;
		}
	}
	
	private void OnSetBoyTicketValue (string _value) {
		// Replaces the count with _value instead of adding to it; the setter saves a negative
		// value as 0.
		int boyTicValue = System.Convert.ToInt32(_value);
		boyTicketValue = boyTicValue.ToString();
		Debug.Log("=====================boyTicValue : " + _value);
	}
	
	/**
	 * BUY 구입할수있는 젬갯수 SET
	 */
	private void OnSetCanBuyValue (string _value) {
		// Convert.ToInt32 throws on text that is not an integer. The sum goes through the setter,
		// which clamps at zero: 100 + 60 saves 160, while 30 + (-50) saves 0.
		int setCanBuyInt = System.Convert.ToInt32(canBuyValue) + System.Convert.ToInt32(_value);
		canBuyValue = setCanBuyInt.ToString();

		if(int.Parse(_value) > 0)
			AudioController.Play("effect_getsd");

		m_GoodsContentsArr.OnEventSetGold(_value , canBuyValue);
		// Listeners receive the change and the new total, e.g. "60" and "160".
		EventManager.EVENT_CANBUYVALUE(_value, canBuyValue );
	}
	
	/**
	 * GOTYA 가챠할수있는 티켓수 SET
	 */
	private void OnSetCanGotyaValue (string _value) {
		int setCanGotyaInt = System.Convert.ToInt32(canGotyaValue) + System.Convert.ToInt32(_value);
		canGotyaValue = setCanGotyaInt.ToString();

		m_GoodsContentsArr.OnEventSetGotyaTicket(_value , canGotyaValue);

		if(int.Parse(_value) > 0)
			AudioController.Play("effect_openmarble");

		EventManager.EVENT_CANGOTYAVALUE(_value, canGotyaValue);
	}
	
	/**
	 * OPEN KEY 앨범 오픈 할수있는 수 SET
	 */
	private void OnSetCanOpenKeyValue (string _value) {
		int setCanOpenKeyInt = System.Convert.ToInt32(canOpenKeyValue) + System.Convert.ToInt32(_value);
		// Unlike the other setters, canOpenKeyValue saves a negative total as given.
		canOpenKeyValue = setCanOpenKeyInt.ToString();
		
		EventManager.EVENT_CANOPENKEYVALUE(_value,canOpenKeyValue);
	}

	/**
	 * 남자 이벤트 티켓
	 */
	public string boyTicketValue {
		get {
			return Singleton<GameBase>.Instance.dataManager.GetData(BOY_TICKET_VALUE, "0");
		}
		set
        {
			m_BoyTicketValue = value;
			
			if (int.Parse(m_BoyTicketValue) < 0)
                m_BoyTicketValue = "0";

			Singleton<GameBase>.Instance.dataManager.SaveCurData(BOY_TICKET_VALUE, m_BoyTicketValue);
		}
	}

	/// <summary>
	/// BUY 구입할수있는 젬개수
	/// </summary>
	public string canBuyValue {
		get {
            m_CanBuyValue = Singleton<GameBase>.Instance.dataManager.GetData(CAN_BUY_VALUE , "0");
            return m_CanBuyValue;
		}
		set
        {
			m_CanBuyValue = value;
			
			if (int.Parse(m_CanBuyValue) < 0)
                m_CanBuyValue = "0";

			Singleton<GameBase>.Instance.dataManager.SaveCurData(CAN_BUY_VALUE, m_CanBuyValue);
		}
	}
	
	/// <summary>
	/// Returns whether the gold held covers the price; a price of 100 with 60 held gives false. The
	/// confirmation popup is shown only when _openChargePop is true and gold is short, with its OK
	/// routed to OpenGoldChargePopup on this object; in every other case isShowChargeGold is reset
	/// to true. A given _GoodsPop is remembered for OpenGoldChargePopup.
	/// </summary>
	public bool IsCanBuyValue (string _goodsPrice , bool _openChargePop = false , ChargeGoodsPop _GoodsPop=null) {
		int goodsPrice 		= System.Convert.ToInt32(_goodsPrice);
		int haveCanBuyValue = System.Convert.ToInt32(canBuyValue);
		
		if (null != _GoodsPop) {
			m_ChargeGoodPop = _GoodsPop;
		}

		if (_openChargePop && goodsPrice > haveCanBuyValue) {
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, "OpenGoldChargePopup", string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("CHARGE_GOLD_POP_CONFIRM"), Localization.Get("COMMON_YES"), Localization.Get("COMMON_NO"),false,false);
		} else {
			isShowChargeGold = true;
		}

		return goodsPrice<=haveCanBuyValue;
	}

	public void CreateChargeGoldAlertPop () {
		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, "OpenGoldChargePopup", string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("CHARGE_GOLD_POP_CONFIRM"), Localization.Get("COMMON_YES"), Localization.Get("COMMON_NO"),false,false);
	}

	public void OpenGoldChargePopup () {
		if (isShowChargeGold) {
			OpenChargeGoods(CommonDefine.eChargeType.gold);
		} else {
            
            if (null == m_ChargeGoodPop) {
                Debug.Log("널 값이야");
            }

			if (null != m_ChargeGoodPop) {
				m_ChargeGoodPop.SetActive(CommonDefine.eChargeType.gold);
			}
		}
		isShowChargeGold = true;
	}

	/**
	 * GOTYA 갯챠할수있는 티켓수
	 */
	public string canGotyaValue {
		get {
			m_CanGotyaValue = Singleton<GameBase>.Instance.dataManager.GetData(CAN_GOTYA_VALUE , "0");
			return m_CanGotyaValue;
		}
		set
        {
			m_CanGotyaValue = value;
			
			if (int.Parse(m_CanGotyaValue) < 0)
                m_CanGotyaValue = "0";
			
			Singleton<GameBase>.Instance.dataManager.SaveCurData(CAN_GOTYA_VALUE, m_CanGotyaValue);
		}
	}
	
	/**
	 * OPEN KEY 앨범 오픈 수
	 */
	public string canOpenKeyValue {
		get {
		    // The stored value is loaded once and then served from m_CanOpenKeyValue, which the
		    // setter also updates.
		    if (System.Convert.ToInt32(m_CanOpenKeyValue) < 0) {
				m_CanOpenKeyValue = Singleton<GameBase>.Instance.dataManager.GetData(CAN_OPEN_KEY_VALUE , "0");
			}

			return m_CanOpenKeyValue;
		}
		set
        {
			m_CanOpenKeyValue = value;

			Singleton<GameBase>.Instance.dataManager.SaveCurData(CAN_OPEN_KEY_VALUE, m_CanOpenKeyValue);
		}
	}
	
	/// <summary>
	/// BUY 구입후
	/// </summary>
	public void SetPayCanBuyValue (string _buyValue) {
		// Gold is taken only when affordable, and no popup is offered; 150 held and 100 paid
		// leaves 50. The event carries the positive price as its change.
		if (IsCanBuyValue(_buyValue))
        {
			int setCanBuyInt = System.Convert.ToInt32(canBuyValue) - System.Convert.ToInt32(_buyValue);
			canBuyValue = setCanBuyInt.ToString();
			EventManager.EVENT_CANBUYVALUE(_buyValue, canBuyValue );
		}
	}
	
	public void OpenChargeGoods(CommonDefine.eChargeType _chargeType)
	{
		// Set on the template before OpenPopupForce copies it, so the copy's OnOpenPopup shows
		// this tab.
		goodsPop.selectChargeType = _chargeType;
		Singleton<GameBase>.Instance.popupManager.OpenPopupForce(goodsPop,false);
	}
}
