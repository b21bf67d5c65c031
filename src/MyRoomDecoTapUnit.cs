using UnityEngine;
using System;

/// <summary>
/// The tab looks active only when its own tapType matches the chosen one.
/// </summary>
public class MyRoomDecoTapUnit : ShopTapUnit
{
	public MyRoomDecoTapController.eTapType tapType;

	public void OnSelectTap(MyRoomDecoTapController.eTapType _selectTapType)
	{
		tapBGSprite.spriteName = !tapType.Equals(_selectTapType) ? DEACTIVE_TAP_BG : ACTIVE_TAP_BG;
		tapTitle.color = !tapType.Equals(_selectTapType) ? tapTitleColor[(int)eTapActiveType.deactive] : tapTitleColor[(int)eTapActiveType.active];
	}
}
