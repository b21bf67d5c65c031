/*
 * Copies the CommonPop prefab under the popup root at unit scale.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class CommonPopManager : MonoBehaviour
{
    public CommonPop commonPopObj;
    public GameObject poupRoot;

    public void CreateCommonPopup(
        Action _okAction, Action _cancelAction, string _title, string _ment, string _okBtnKey, string _cancelBtnKey, bool _isUseCloseBtn)
    {
        var popupController = Instantiate(commonPopObj) as CommonPop;
        // Assigning parent directly keeps the world transform, so the local scale is reset to one
        // afterwards.
        popupController.transform.parent = poupRoot.transform;
        popupController.transform.localScale = Vector3.one;
    }
}
