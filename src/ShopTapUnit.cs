using UnityEngine;

public class ShopTapUnit : MonoBehaviour
{
	public const string ACTIVE_TAP_BG = "shop_tap_1on";
	public const string DEACTIVE_TAP_BG = "shop_tap_1off";

	/// <summary>
	/// Used as indexes into tapTitleColor, which needs at least 2 entries.
	/// </summary>
	public enum eTapActiveType
	{
		active,
		deactive,
		Undefine,
	}
	
	public UISprite tapBGSprite;
	public UILabel tapTitle;
	public Color[] tapTitleColor;
}
