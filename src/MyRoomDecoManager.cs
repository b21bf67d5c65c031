/*
 * Declares the deco enums that other code loops over up to MAXCOUNT, and opens the deco cabinet on
 * request.
 */
using UnityEngine;

public class MyRoomDecoManager : MonoBehaviour {

	public MyRoomDecoCabinetManager decoCabinetObj;

	public enum eRoomDecoType{
		Furniture,
		Item,
		Icon,
		MAXCOUNT
	}

	public enum eDesignType{
		Vintage,
		Romantic,
		Nature,
		Space,
		Vivid,
		MAXCOUNT
	}

	public enum eInteriorType{
		Bottom,
		Wall,
		BookShelf,
		Desk,
		Bed,
		MAXCOUNT,
		/// <summary>
		/// Carpet follows MAXCOUNT, so loops bounded by MAXCOUNT, such as the deco score totals,
		/// skip it.
		/// </summary>
		Carpet
	}

	public enum eItemType{
		Slipper,
		DryFlower,
		Lotion,
		Mirror,
		Window,
		Coushion,
		RabbitDoll,
		TurtleDoll,
		Garland,
		MiniPot,
		NovelBooks,
		Clock,
		MemoryFrame,
		StandLight,
		MajorBooks,
		Radio,
		Laptop,
		Carpet,
		MoonLight,
		Cat,
		MAXCOUNT

	}

	void OnEnable () {
	
	}

	public void OnShowDecoCabinet()
	{
		decoCabinetObj.SetShow (true);
	}
}
