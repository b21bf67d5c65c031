/*
 * Shows a toast with a localized gold amount and keeps the caller's object and message name. It
 * destroys itself when its show tween ends.
 */
using UnityEngine;

public class WaitRoomGoldToastPop : MonoBehaviour {
    public UILabel goldLabel;

    private GameObject endCallObj;
    private string     sendEndMsg;

    public void SetGoldToast(string _goldValue, GameObject _endCallObj, string _sendMsg) {
        this.endCallObj = _endCallObj;
        this.sendEndMsg = _sendMsg;
        this.goldLabel.text = string.Format(Localization.Get("GET_GOLD_VALUE_ALERT"), _goldValue);
    }

    public void OnEndShowTween() {
        Destroy(this.gameObject);
    }
}
