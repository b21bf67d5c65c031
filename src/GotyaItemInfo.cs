/*
 * Plain holder for the icon sprite name, display name and category name of one drawn item.
 */
using UnityEngine;

public class GotyaItemInfo  {
	public string iconSpriteName = string.Empty;
	public string itemName = string.Empty;
	public string typeName = string.Empty;
}
