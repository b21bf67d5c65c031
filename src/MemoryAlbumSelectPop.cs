/*
 * Lets the player pick one of two memory albums. Enabling the popup swaps both cover sprites to
 * the current language's versions. Each button stores the chosen album type, changes to the album
 * scene, closes the popup, clears the previous album info and plays a page sound.
 */
using UnityEngine;

public class MemoryAlbumSelectPop : RPopupController {
    public UISprite m_Album1_Sprite;
    public UISprite m_Album2_Sprite;

    public override void OnClosePopup() {
        base.OnClosePopup();
    }

    private void OnEnable() {
        this.Localize();
    }

    private void Localize() {
        // Cover names take a language suffix, so the atlas needs a cover sprite for each supported
        // language.
        this.m_Album1_Sprite.spriteName = string.Format("book_p13_1_{0}", Global_Base.GetLanguageFileString());
        this.m_Album2_Sprite.spriteName = string.Format("book_p13_2_{0}", Global_Base.GetLanguageFileString());
    }

    public void OnNineteenBtn() {
        this.SetAndGoAlbumScene(CommonDefine.eAlbumType.Album_Nineteen);
        Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumInfo = null;
        AudioController.Play("paper");
    }

    public void OnTwentyBtn() {
        this.SetAndGoAlbumScene(CommonDefine.eAlbumType.Album_Twenty);
        Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumInfo = null;
        AudioController.Play("paper");
    }

    private void SetAndGoAlbumScene(CommonDefine.eAlbumType _albumType) {
        Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType = _albumType;
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Album, true);
        this.OnClosePopup();
    }
}
