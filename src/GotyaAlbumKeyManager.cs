/*
 * Counts album keys won from the gacha and fills one shared item-info object for display each time
 * a key is drawn. When the save hook runs, the running count is sent to the goods manager. The
 * remove hook sends the negated count instead and then zeroes it. The reset hook only zeroes it,
 * so save and remove act on the draws made since the last reset.
 */
using UnityEngine;

public class GotyaAlbumKeyManager : GotyaItemController 
{
    const string GOTYA_KEY_SPRITE_NAME = "image_key_1";
    const string GOTYA_KEY_NAME = "ITEM_TYPE_3";
    const string GOTYA_KEY_TYPE_NAME = "ITEM_TYPE_3";

    /// <summary>
    /// Created once and returned by every DoAlbumKeyGotya call, so every caller holds the same
    /// instance with the same three fields overwritten.
    /// </summary>
    GotyaItemInfo itemInfo = new GotyaItemInfo();

    int m_CompGotyaKeyCount;

    public GotyaItemInfo DoAlbumKeyGotya()
    {
        itemInfo.iconSpriteName = GOTYA_KEY_SPRITE_NAME;
        itemInfo.itemName = Localization.Get(GOTYA_KEY_NAME);
        itemInfo.typeName = Localization.Get(GOTYA_KEY_TYPE_NAME);
        m_CompGotyaKeyCount++;
        return itemInfo;
    }

    /// <summary>
    /// 가차열쇠 저장
    /// </summary>
    protected override void EventSaveGotyaItem()
    {
        base.EventSaveGotyaItem();
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.AlbumKey, m_CompGotyaKeyCount.ToString());
    }

    protected override void EventResetSaveGotyaItem()
    {
        base.EventResetSaveGotyaItem();

        m_CompGotyaKeyCount = 0;
    }

    /// <summary>
    /// 결과화면에서 보여줬던거 데이터에서 삭제.
    /// </summary>
    protected override void EventRemoveResultItem()
    {
        base.EventRemoveResultItem();
        RemovePrevItems();
    }

    private void RemovePrevItems()
    {
        // The count is negated so that three keys drawn send "-3", taking back what the result
        // screen showed.
        int keyToRemove = m_CompGotyaKeyCount * (-1);
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.AlbumKey, keyToRemove.ToString() );
        m_CompGotyaKeyCount = 0;
    }

    public override bool CheckHaveAllItem()
    {
        base.CheckHaveAllItem();
        // The base result is discarded, and this override returns false every time.
        return false;
    }

}
