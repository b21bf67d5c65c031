/*
 * Shows one full-screen album illustration as a layer, with toggled UI tweens, a back action and a
 * one-time share reward. InitObject must run first: it stores the album type and chapter, copies
 * the sprite, sets the share button from saved data and plays the show animation. A successful
 * post reported by TwitterManager grants gold and saves a per-album, per-chapter flag that hides
 * the share button. For chapters 2 and 4 it also marks a mid ad, which CheckAD requests when the
 * layer is disabled. The post-success subscription lasts from DoEnable to DoDisable.
 */
using _2dxFX;
using com.becomeInteractive.Notice;
using Facebook.Unity;
using GoogleMobileAds.Api;
using LitJson;
using MiniJSON;
using UnityEngine;
using UnityEngine.Advertisements;

public class FullIllustController : RLayerController {

    /// <summary>
    /// OnToggleBtn plays these tweens forward or backward together.
    /// </summary>
    public UITweener[] toggleTweener;
    /// <summary>
    /// Starts false, so the first OnToggleBtn call plays the tweens forward.
    /// </summary>
    private bool m_IsShowToggleObj;

    public UI2DSprite illustSprite;
    public UITweener showIllustTweenAni;

    public GameObject twitterBtn;

    public UIGrid btnGrid;

    /// <summary>
    /// Save key for each album and chapter, built from the enum's integer value. For example, enum
    /// value 1 and chapter 2 give AlbumTW_1_2.
    /// </summary>
    private const string SHARE_SAVE_HEAD = "AlbumTW_{0}_{1}";

    private CommonDefine.eAlbumType m_AlbumType;
    private int m_ChapterNum;

    /// <summary>
    /// Gold amount granted on a share. It is passed as a string to SetGoodsValue and shown in the
    /// GET_GOLD message.
    /// </summary>
    public string shareValue;

    #region Override

    public override void DoEnable() {
        base.DoEnable();
        // The share handler is attached only while the layer is enabled.
        Singleton<TwitterManager>.Instance.OnTwitterPostSuccess += OnShareSuccess;
    }

    public override void DoDisable() {
        base.DoDisable();
        Singleton<TwitterManager>.Instance.OnTwitterPostSuccess -= OnShareSuccess;

        // Checked on disable, so a mid-ad flag set by a share is acted on when the layer closes.
        CheckAD();
    }

    private void CheckAD()
    {
        if (Singleton<GameBase>.Instance.dataManager.UIdata.isShowMidAD_Illust)
        {
            BC21ADLib.ReqADMid(BC21ADLib.AniType.none);
            // The flag is reset after the request, so each setting of the flag leads to one
            // request.
            Singleton<GameBase>.Instance.dataManager.UIdata.isShowMidAD_Illust = false;
        }

    }

    #endregion Override

    #region Method

    private void CheckTwitterBtn()
    {
        // A missing key defaults to false, so an unshared illustration shows the button.
        // bool.Parse throws if the stored text is neither true nor false.
        string _value = Singleton<GameBase>.Instance.dataManager.GetData(string.Format(SHARE_SAVE_HEAD, (int)m_AlbumType, m_ChapterNum), "false");

        bool _isSharedData = bool.Parse(_value);
        twitterBtn.SetActive(!_isSharedData);
        // The grid repositions because showing or hiding the button changes its active children.
        btnGrid.repositionNow = true;
    }

    private void OnShareSuccess()
    {
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, shareValue);
        string _item = string.Format(Localization.Get("GET_GOLD"), shareValue);
        Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(
            gameObject,
            string.Empty, string.Empty,
            Localization.Get("COMMON_ALERT"),
            _item,
            Localization.Get("COMMON_OK"),
            string.Empty,
            false, false
                  );

        //SaveShareData
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format(SHARE_SAVE_HEAD, (int)m_AlbumType, m_ChapterNum), "true");
        Singleton<GameBase>.Instance.dataManager.SaveCloud();

        // Only chapters 2 and 4 set the mid-ad flag, which CheckAD consumes when the layer is
        // disabled.
        CheckMid();

        // Re-reads the flag just saved as true, which now hides the share button.
        CheckTwitterBtn();

        Singleton<GameBase>.Instance.dataManager.SaveCloud();
    }

    private void CheckMid()
    {
        switch (m_ChapterNum)
        {
            case 2:
            case 4:
                Singleton<GameBase>.Instance.dataManager.UIdata.isShowMidAD_Illust = true;
                break;
        }
    }


    /// <summary>
    /// Activating the object first runs DoEnable, which registers the layer and the share handler
    /// before the album fields are set.
    /// </summary>
    public void InitObject(UI2DSprite _illustSprite, CommonDefine.eAlbumType _albumType, int _chapterNum)
    {
        gameObject.SetActive(true);

        m_ChapterNum = _chapterNum;
        m_AlbumType = _albumType;

        // GoBackPrevLayer reverses the top bar state set here.
        Singleton<GameBase>.Instance.topBarManager.SetTopBarGroup(false, true);

        // Only the Sprite is copied; the passed UI2DSprite itself is not kept.
        illustSprite.sprite2D = _illustSprite.sprite2D;
        CheckTwitterBtn();

        // Resetting before playing restarts the show animation from its beginning on every open.
        showIllustTweenAni.ResetToBeginning();
        showIllustTweenAni.PlayForward();

        SendFirstEx();
    }

    private void SendFirstEx()
    {
        // Only chapters 2 and 4 send this. For example, Album_Twenty chapter 4 puts 20 and 4 into
        // the text, and other album types leave the age part empty.
        if (m_ChapterNum == 2 || m_ChapterNum == 4)
        {
            string _albumType = string.Empty;
            switch (m_AlbumType)
            {
                case CommonDefine.eAlbumType.Album_Nineteen:
                    {
                        _albumType = "19";
                    }
                    break;
                case CommonDefine.eAlbumType.Album_Twenty:
                    {
                        _albumType = "20";
                    }
                    break;
            }
            string _localevalue = string.Format("추억의 앨범 {0}살 쳅터{1}", _albumType, m_ChapterNum);
            Debug.Log(_localevalue);
            MiriRex.Instance.SendFirstTimeExperience(_localevalue);
        }

    }

    public void OnToggleBtn()
    {
        // Each call flips the state, and SetToggleTweener plays every tweener in the matching
        // direction.
        m_IsShowToggleObj = !m_IsShowToggleObj;

        SetToggleTweener();
    }

    private void SetToggleTweener()
    {
        if (m_IsShowToggleObj)
        {
            for (int i = 0; i < toggleTweener.Length; i++)
            {
                toggleTweener[i].PlayForward();
                toggleTweener[i].enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < toggleTweener.Length; i++)
            {
                toggleTweener[i].PlayReverse();
                toggleTweener[i].enabled = true;
            }
        }
    }

    public void OnShareTwitter()
    {
        string _albumType = string.Empty;
        switch (m_AlbumType)
        {
            case CommonDefine.eAlbumType.Album_Nineteen:
                {
                    _albumType = "memoryalbum19";
                }
                break;
            case CommonDefine.eAlbumType.Album_Twenty:
                {
                    _albumType = "memoryalbum20";
                }
                break;
        }

        // For example, Album_Nineteen chapter 2 gives share_memoryalbum19_2_ followed by the
        // language string. Other album types leave the album part empty.
        string _bundleName = string.Format("share_{0}_{1}_{2}", _albumType, m_ChapterNum, Global_Base.GetLanguageFileString());
        Texture2D _illustTexture = Singleton<GameBase>.Instance.bundleManager.GetTextureAsset(_bundleName, BundleManager.BundleName.Global_Sns);
        // The key uses the enum name, for example Share_Common_Album_Nineteen.
        string _itemSharedValue = Localization.Get(string.Format("Share_Common_{0}", m_AlbumType));
        // The post's result comes back through OnShareSuccess, not through this call.
        Singleton<TwitterManager>.Instance.OnTwitterScreenShotPosting(_itemSharedValue, _illustTexture);
    }

    // OnBackBtn
    public void OnBack() {
        GoBackPrevLayer();
    }

    #endregion Method
    /// <summary>
    /// Runs the base deactivate and reactivate, then restores the top bar state changed in
    /// InitObject.
    /// </summary>
    public override void GoBackPrevLayer()
    {
        base.GoBackPrevLayer();
        Singleton<GameBase>.Instance.topBarManager.SetTopBarGroup(true, false);
    }

}
