/*
 * Keeps the gold and gotya ticket labels in step with the goods manager. On Start and on every
 * enable, the labels are filled from goodsManager and all change effects are hidden. While the
 * component is enabled, EventManager change events set each label to the new total and show the
 * matching effect with the change amount.
 */
using UnityEngine;

public class GoodsContents : MonoBehaviour {

#region Variable
    [SerializeField]
    private UILabel gotyaTicketLabel;

    [SerializeField]
    private UILabel goldLabel;

    private string changeGoldVaule;

    /// <summary>
    /// Indexed by the integer value of eGoodsType, so the array order must match that enum for Gold
    /// and GotyaTicket.
    /// </summary>
    public ChangeGoodsContents[] effectObjs;

#endregion

#region Implement
    private void OnDisable()
    {
        // Unsubscribing here pairs with the subscription in OnEnable, so repeated enable cycles do
        // not stack handlers.
        RemoveEvent();
    }

    private void OnEnable() {
        InitContent();
        AddEvent();
    }

    private void Start() {
        InitContent();
    }

#endregion

#region Method
    public void InitContent() {
        goldLabel.text = Singleton<GameBase>.Instance.goodsManager.canBuyValue;
        gotyaTicketLabel.text = Singleton<GameBase>.Instance.goodsManager.canGotyaValue;

        for (int i = 0; i < effectObjs.Length; i++)
        {
            effectObjs[i].gameObject.SetActive(false);
        }

    }

    private void AddEvent() {
        EventManager.EVENT_CANBUYVALUE += OnEventSetGold;
        EventManager.EVENT_CANGOTYAVALUE += OnEventSetGotyaTicket;
    }

    private void RemoveEvent() {
        EventManager.EVENT_CANBUYVALUE -= OnEventSetGold;
        EventManager.EVENT_CANGOTYAVALUE -= OnEventSetGotyaTicket;
    }

    /// <summary>
    /// The label takes the total, while the effect gets the change amount passed with the event.
    /// </summary>
    public void OnEventSetGold(string _changeValue, string _totalValue) {
        goldLabel.text = _totalValue;
        changeGoldVaule = _changeValue;

        ChangeValueEffect(CommonDefine.eGoodsType.Gold, _changeValue);
    }

    public void OnEventSetGotyaTicket(string _changeValue, string _totalValue) {
        gotyaTicketLabel.text = _totalValue;
        ChangeValueEffect(CommonDefine.eGoodsType.GotyaTicket, _changeValue);
    }

    /// <summary>
    /// These setters only change the label text. They do not show an effect.
    /// </summary>
    public void SetGotyaTicketCount(int _count) {
        gotyaTicketLabel.text = _count.ToString();
    }

    public void SetGoldCount(int _count){
        goldLabel.text = _count.ToString();
    }

    private void ChangeValueEffect(CommonDefine.eGoodsType _goodsType, string _changeValue) {

        // The effect object is activated before SetChangeEffect, so the effect runs on an active
        // object.
        effectObjs[(int)_goodsType].gameObject.SetActive(true);
        effectObjs[(int)_goodsType].SetChangeEffect(_changeValue);
    }
#endregion
}
