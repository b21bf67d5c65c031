/*
 * Shows one draw result: item type label, item name label, and icon sprite.
 */
using UnityEngine;

public class GotyaResultItem : MonoBehaviour {

    public UILabel itemTypeLabel;
    public UILabel itemNameLabel;
    public UISprite itemImage;

    public UIAtlas defaultAtlas;

    public void SetItemInfoUI(CommonDefine.eGotyaItemType _type, GotyaItemInfo _itemInfo = null)
    {
        string itemName = string.Empty;
        string spriteName = string.Empty;
        string typeName = string.Empty;

        // A null info leaves all three strings empty. The labels and sprite are then cleared
        // rather than left unchanged.
        if (_itemInfo == null)
        {
            Debug.Log("=======_itemInfo is NULL!!");
        }
        else
        {
            itemName = _itemInfo.itemName;
            spriteName = _itemInfo.iconSpriteName;
            typeName = _itemInfo.typeName;
        }

        itemTypeLabel.text = typeName;
        itemNameLabel.text = itemName;

        itemImage.spriteName = spriteName;
        // Resizes the sprite to its native pixel size after the sprite name changes.
        itemImage.MakePixelPerfect();        
    }
}
