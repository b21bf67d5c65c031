/*
 * Lists a like-point card for each of the first six character types by cloning the boyUnit
 * template under unitRoot and laying them out in the grid. Its buttons close the popup and open
 * either the hint shop or the cloth box.
 */
using UnityEngine;

public class LikePointCheckPopup : RPopupController {
    public GameObject unitRoot;
    public LikePointCheckUnit boyUnit;
    public UIGrid unitGrid;

    public override void OnOpenPopup() {
        base.OnOpenPopup();
        SetBoyUnit();
    }

    private void SetBoyUnit() {
        for (int i = 0; i < 6; ++i) {
            LikePointCheckUnit boyUnitInfo = Instantiate(boyUnit) as LikePointCheckUnit;
            boyUnitInfo.transform.parent = unitRoot.transform;
            boyUnitInfo.transform.localPosition = Vector3.zero;
            boyUnitInfo.transform.localScale = Vector3.one;
            boyUnitInfo.SetBoyUnit((CommonDefine.eCharacterType)i);
        }
        // Repositions once, after all six clones exist.
        unitGrid.repositionNow = true;
    }

    public void OnBuyHintPopBtn() {
        OnClosePopup();
        WaitRoomSceneManager.Instance.OnOpenBuyHintPop();
    }

    public void OnOpenClothBoxBtn() {
        WaitRoomSceneManager.Instance.OnOpenClothBox();
        OnClosePopup();
        EventManager.ACTION_OPEN_CLOTH();
    }
}
