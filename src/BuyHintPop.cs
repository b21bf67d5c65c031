using UnityEngine;

/// <summary>
/// Popup of the hint shop: one unit for each character.
/// </summary>
public class BuyHintPop : RPopupController {
    public BuyHintUnit[] hintUnits;

    public override void OnOpenPopup() {
        base.OnOpenPopup();
        SetHintUnit();
    }

    private void SetHintUnit() {
        // Gives the units character types 0 to 5, in order.
        for (int i = 0; i < hintUnits.Length; ++i) {
            hintUnits[i].SetUnitObj((CommonDefine.eCharacterType)i);
        }
    }
}
