/*
 * One tab button in the clothing room. It uses the active background and title color when its
 * tapType matches the selected tab and the inactive ones otherwise, with sprite names and colors
 * from ShopTapUnit.
 */
using UnityEngine;

public class ClothRoomTapUnit : ShopTapUnit
{
    public ClothRoomTapController.eTapType tapType;

    public void OnSelectTap(ClothRoomTapController.eTapType _selectTapType)
    {
        tapBGSprite.spriteName = tapType.Equals(_selectTapType) ?  ACTIVE_TAP_BG : DEACTIVE_TAP_BG;
        tapTitle.color = tapType.Equals(_selectTapType) ? tapTitleColor[(int)eTapActiveType.active] : tapTitleColor[(int)eTapActiveType.deactive];
    }
}
