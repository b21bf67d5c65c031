/*
 * Reward popup whose icon and texts are set through the public strings before opening, as
 * ChargeGotyaUnit does. They are applied in OnOpenPopup after the base open.
 */
using UnityEngine;

public class GetEventItemRewardPop : RPopupController
{
    public string iconSpriteName;
    public string itemDesc;
    public string getItemInfo;
    public UISprite IconSprite;
    public UILabel itemGetInfoLabel;
    public UILabel itemDescLabel;
    public string audioSound = string.Empty;

    public override void OnOpenPopup()
    {
        base.OnOpenPopup();
        SetPop();
    }

    private void SetPop()
    {
        if (!string.IsNullOrEmpty(audioSound))
        {
            AudioController.Play(audioSound);
        }
        IconSprite.spriteName = iconSpriteName;
        // Resizes the sprite to the native size of the newly set sprite.
        IconSprite.MakePixelPerfect();
        itemDescLabel.text = itemDesc;
        itemGetInfoLabel.text = getItemInfo;
    }
}
