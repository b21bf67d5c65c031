/*
 * Loads the localized cloth item table from XML into clothItemInfoList when the component starts.
 * Each ItemData holds one item's entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyClothItemContents : MonoBehaviour {
	
	public class ItemData {
		public string Type    	 = string.Empty;
	    public string FileName   = string.Empty;
	    public string ItemName   = string.Empty;
	    public int    Index      = 0;
	    public int    CharmPoint = 0;
	    public int    Price      = 0;
	    public string SetItemIndex;
	    public bool   IsEventItem;
	}

	public List<ItemData> clothItemInfoList = new List<ItemData>();

	void Start () {
		LoadMyClothItemXml();
	}
	
	private int[] StringToIntArray(string _stringArray) {
	    // Splits on commas, so "1,2,3" gives {1, 2, 3}. A non-numeric piece makes Convert.ToInt32
	    // throw.
	    string[] split = _stringArray.Split(',');
	    int[] wardArray = Array.ConvertAll<string, int>(split, Convert.ToInt32);
	    return wardArray;
	}
	
	public void LoadMyClothItemXml() {
		// Replaces the whole list on each call instead of appending to it.
		this.clothItemInfoList = XmlParser.Read<ItemData>(string.Format("Datas/{0}/MyClothItemInfo", Global_Base.GetLanguageFileString_B()), false, false, false);
	}
}
