// Stand-in for the NGUI add-on reuse grid (UIReuseGrid, ItemCellData): keeps the list of cell data it is given.
using System.Collections.Generic;
using UnityEngine;

public class ItemCellData
{
    public int Index;
    public string ImgName;
}

public class UIReuseGrid : MonoBehaviour
{
    private readonly List<ItemCellData> mItems = new List<ItemCellData>();

    public void AddItem(ItemCellData item, bool refresh)
    {
        mItems.Add(item);
        if (refresh)
        {
            UpdateAllCellData();
        }
    }

    /// <summary>Would hand the data to the visible cells; the game has no cell script, so nothing shows it.</summary>
    public void UpdateAllCellData()
    {
    }
}
