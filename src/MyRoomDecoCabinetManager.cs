/*
 * Shows and hides the decoration cabinet with two tweens and blocks buttons while they play.
 * Opening activates the cabinet, plays Appear and adds a layer. Closing plays Disappear and
 * deactivates the cabinet when the tween ends. Selecting an item or interior also plays Disappear,
 * but with the flag set the end handler waits 0.6 seconds and plays Appear again instead of
 * hiding.
 */
using System.Collections;
using MelviRia;
using UnityEngine;

public class MyRoomDecoCabinetManager : RLayerController {
    /// <summary>
    /// The values index selectTweener, so element 0 must be the disappear tween and element 1 the
    /// appear tween.
    /// </summary>
    private enum eTween {
        Disappear,
        Appear,
        Undefine
    }

    private enum eTapTitleColor {
        active,
        deactive,
        Undefine
    }

    public GameObject   cabinetObj;
    public UITweener[]  selectTweener;
    public GameObject   btnDefenceCollider;

    /// <summary>
    /// True while a disappear is only a hide-and-return after a selection, and false for a real
    /// close.
    /// </summary>
    private bool m_IsUseTweenSet = false;

    public override void DoEnable() {
        base.DoEnable();
        
        EventManager.EVENT_SELECT_INTERIOR += this.ActionSelectInteriorItem;
        EventManager.EVENT_SELECT_ITEM     += this.ActionSelectItem;
        
        this.cabinetObj.SetActive(false);
    }

    public override void DoDisable() {
        EventManager.EVENT_SELECT_INTERIOR -= this.ActionSelectInteriorItem;
        EventManager.EVENT_SELECT_ITEM     -= this.ActionSelectItem;
    }

    public override void GoBackPrevLayer() {
        base.GoBackPrevLayer();
        this.OnExitBtn();
    }

    private void ActionSelectInteriorItem(MyRoomDecoManager.eDesignType _designType, MyRoomDecoManager.eInteriorType _interiorType) {
        m_IsUseTweenSet = true;
        // The collider blocks input until OnEndTween turns it off.
        btnDefenceCollider.SetActive(true);
        this.PlayTweener(eTween.Disappear);
    }

    public void ActionSelectItem(MyRoomDecoManager.eItemType _selectItemType) {
        m_IsUseTweenSet = true;
        btnDefenceCollider.SetActive(true);
        this.PlayTweener(eTween.Disappear);
    }

    public void OnEndTween() {
        btnDefenceCollider.SetActive(false);
    }

    private IEnumerator WaitChangeInterior() {
        yield return new WaitForSeconds(0.6f);
        this.PlayTweener(eTween.Appear);
    }

    private void PlayTweener(eTween _tweenType) {
        selectTweener[(int)_tweenType].enabled = true;
        // Resetting first lets the same tween replay from its start.
        selectTweener[(int)_tweenType].ResetToBeginning();
        selectTweener[(int)_tweenType].PlayForward();
    }

    public void OnDisappearTweenEnd() {
        if (m_IsUseTweenSet) {
            StartCoroutine(this.WaitChangeInterior());
        }

        if (!m_IsUseTweenSet) {
            this.cabinetObj.SetActive(false);
        }
    }

    public void SetShow(bool _isShow) {
        if (_isShow) {
            this.OpenList();
        }
        else {
            this.CloseList();
        }

        // Enabled for both directions, so input stays blocked while either tween runs.
        btnDefenceCollider.SetActive(true);
    }

    private void OpenList() {
        cabinetObj.SetActive(true);
        m_IsUseTweenSet = false;
        
        this.PlayTweener(eTween.Appear);
        this.AddLayer();
    }

    private void CloseList() {
        m_IsUseTweenSet = false;
        this.PlayTweener(eTween.Disappear);
    }

    public void OnExitBtn() {
        this.SetShow(false);
        btnDefenceCollider.SetActive(true);
    }
}
