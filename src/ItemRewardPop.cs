/*
 * Popup that shows a reward title, description and icon from public fields, which the caller fills
 * before opening. OnOpenPopup fills the labels and shows either the goods or the look icon group.
 * Closing sends sendMsgMethodName to sendMsgObject so the caller can continue.
 */
using UnityEngine;

public class ItemRewardPop : RPopupController
{
    #region val
    /// <summary>
    /// isGoods chooses which icon group is shown and which sprite receives iconSpriteName.
    /// </summary>
    [HideInInspector]
    public bool isGoods;
    [HideInInspector]
    public string iconSpriteName = string.Empty;
    [HideInInspector]
    public string rewardItemName = string.Empty;
    [HideInInspector]
    public string couponDescTitle = string.Empty;
    [HideInInspector]
    public string itemRewardDesc = string.Empty;

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel itemRewardLabel;

    [SerializeField]
    private UISprite goodsIconSprite;
    [SerializeField]
    private UISprite lookIconSprite;

    [SerializeField]
    private GameObject goodsGroup;
    [SerializeField]
    private GameObject lookItemGroup;
    #endregion val

    #region Override

    public override void OnOpenPopup()
    {
        base.OnOpenPopup();
        SetReward();
    }

    public override void OnClosePopup()
    {
        base.OnClosePopup();

        // SendMessage uses its default RequireReceiver option, so an object without that method
        // logs an error.
        sendMsgObject.SendMessage(sendMsgMethodName);
    }

    #endregion Override

    #region ETC Method

    private void SetReward()
    {
        titleLabel.text = couponDescTitle;
        // An empty or null description falls back to ITEM_REWARD_DESC_2, formatted with
        // rewardItemName.
        if (string.IsNullOrEmpty(itemRewardDesc) == true)
        {
            itemRewardLabel.text = string.Format(Localization.Get("ITEM_REWARD_DESC_2"), rewardItemName);
        }
        else
        {
            itemRewardLabel.text = itemRewardDesc;
        }

        goodsGroup.SetActive(isGoods);
        lookItemGroup.SetActive(!isGoods);

        if (isGoods == true)
        {
            goodsIconSprite.spriteName = iconSpriteName;
            // MakePixelPerfect resizes the sprite to the newly set sprite's native size.
            goodsIconSprite.MakePixelPerfect();
        }
        else
        {
            lookIconSprite.spriteName = iconSpriteName;
            lookIconSprite.MakePixelPerfect();
        }
    }

    #endregion ETC Method
}
