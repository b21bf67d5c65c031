/*
 * Runs one shop tile for a girl's special look, read from a per-language JSON file and
 * localization. Owned items can be worn or taken off, and unowned ones send the player toward the
 * gotya page. Tiles listen to EVENT_CHANGE_GIRL_POSE and redraw from saved character data, so
 * wearing one special look updates every tile. The first wear of each item opens a change-look
 * popup once and records that it was shown.
 */
using System;
using UnityEngine;

using Global_var;
using Object = UnityEngine.Object;

using MelviRia;

public class GirlSpecialLookShopUnit : MonoBehaviour
{
    const string SpecialLookJsonPath = "JsonDatas/{0}/GirlSpecialLookItemData";
    const string AttractionValue = "AttractionValue";
    const string IconSprite = "IconSprite";

    public ChangeLookPop changeLookPop;
    /// <summary>
    /// Indexed by the eCurConsumeType value, so the array needs at least three entries, up to Have,
    /// which is 2.
    /// </summary>
    public ShopLookUnit.eFrameSpriteType[] frameSpriteTypeArr;

    public UISprite frameSprite;
    public UISprite frameTagSprite;
    public BuyItemConfirmPop buyItemConfirmPop;

    public UISprite iconSprite;
    public UILabel lookNameLabel;
    public UILabel stateLabel;
    public GameObject selectObj;

    public UIDragScrollView dragScrollView;

    string m_AttractiveValue = "0";

    int m_ItemIndex;


    //NGUI Object Start() might not called until next frame
    bool isInitObj;

    #region Unity LifeCycle

    void OnEnable()
    {
        EventManager.EVENT_CHANGE_GIRL_POSE += EventChangeGirlPose;

        InitItems();
    }

    void OnDisable()
    {
        EventManager.EVENT_CHANGE_GIRL_POSE -= EventChangeGirlPose;
    }

    void InitItems ()
    {
        if ( isInitObj )
        {
            bool _isWear = IsWearSpecialItem();
            bool _isHaveItem = IsHaveSpecialItem();

            SetStateUI( _isWear, _isHaveItem );
        }
    }

    public void InitSpecialLookUnit( int _itemIndex, UIScrollView _scrollView )
    {
        isInitObj = true;

        //Init Member
        m_ItemIndex = _itemIndex;

        //Init UI
        InitItems();

        dragScrollView.scrollView = _scrollView;

        // The tile index is cast directly, so index i maps to the enum member whose value is i.
        // That member's name is used as both the JSON key and the localization suffix.
        CommonDefine.eGirlSpecialLookType lookType = ( CommonDefine.eGirlSpecialLookType )_itemIndex;

        MelviRia.JSONObject jsonObj = Singleton<GameBase>.Instance.dataManager.GetJsonData( string.Format( SpecialLookJsonPath, Global_Base.GetLanguageFileString_B() ) );

        string curDateStr = "ITEM_{0}";

        lookNameLabel.text = Localization.Get( string.Format( curDateStr, lookType.ToString() ) );        
        
        // The JSON value's text form still carries its string quotes, and Trim('"') removes them
        // from both ends.
        iconSprite.spriteName = jsonObj[lookType.ToString()][IconSprite].ToString().Trim( '"' );
        iconSprite.MakePixelPerfect();

        m_AttractiveValue = jsonObj[lookType.ToString()][AttractionValue].ToString().Trim( '"' ); ;
    }

    void SetFrameSprite( ShopLookUnit.eCurConsumeType _consumeType )
    {
        string frameSpriteStr = "shop_box2_{0}";
        string tagSpriteStr = "shop_pricetag2_{0}";

        int frameIndex = ( int )frameSpriteTypeArr[ ( int )_consumeType ];

        frameSprite.spriteName = string.Format( frameSpriteStr, frameIndex );
        frameSprite.MakePixelPerfect();

        frameTagSprite.spriteName = string.Format( tagSpriteStr, frameIndex );
        frameTagSprite.MakePixelPerfect();
    }

    public void OnSelectItem()
    {
        if ( IsHaveSpecialItem() )
        {
            if ( IsWearSpecialItem() )
            {
                // Choosing the item that is already worn takes it off by selecting the Basic Set
                // look. Returning here skips the SaveCloud call at the end.
                EventManager.EVENT_SELECT_MY_LOOK_ITEM( CommonDefine.eGirlNormalLookType.Basic, CommonDefine.eNormalLookParts.Set,
                                                        true );
                DoChangeLookEffect();
                return;
            }
            
            //Save Current State
            Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlPrevLookData();

            Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlSpecialLook((CommonDefine.eGirlSpecialLookType)m_ItemIndex);
            // This pose event also reaches every special tile's EventChangeGirlPose, which redraws
            // its worn and owned state.
            EventManager.EVENT_CHANGE_GIRL_POSE( CommonDefine.eGirlLookType.SpecialLook, CommonDefine.eCouplePoseType.NowPose );

            DoChangeLookEffect();

            //Check Got Attraction

            string checkValue = string.Format( "{0}_{1}", 16, m_ItemIndex );

            if ( !Singleton<GameBase>.Instance.dataManager.characterData.IsWearSpecialLook( checkValue ) )
            {
                changeLookPop.itemName.text = lookNameLabel.text;
                changeLookPop.twitterValue = 50;
                changeLookPop.attractionLabel.text = string.Empty;

                changeLookPop.showType = ChangeLookPop.eShowType.specialLookGirl;

                Singleton<GameBase>.Instance.popupManager.OpenPopupForce( changeLookPop, false );

                Singleton<GameBase>.Instance.dataManager.characterData.SaveWearSpecialLook( checkValue );
            }
        }
        else
        {
            // On OK, the popup calls OnGoToGoGotyaPage on this gameObject by name, so renaming
            // that method breaks the link.
            Singleton<GameBase>.Instance.popupManager.CreateCommonPopup( gameObject, "OnGoToGoGotyaPage",
                                                                       string.Empty,
                                                                       Localization.Get( "COMMON_ALERT" ),
                                                                       Localization.Get( "GO_TO_GOTYA" ),
                                                                       Localization.Get( "COMMON_OK" ),
                                                                       Localization.Get( "COMMON_CANCEL" ),
                                                                       false, false );
        }

        Singleton<GameBase>.Instance.dataManager.SaveCloud();
    }

    void DoChangeLookEffect ()
    {
        // 변경하면 세션여자도 초기화
        EventManager.EVENT_SELECT_COUPLE_BOY( CommonDefine.eCharacterType.Undefine );

        AudioController.Play( "effect_changelook1" );
        Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle( CommonParticleManager.eCommonParticle.changeLook );
        WaitRoomSceneManager.Instance.outSideContents.ShowClothCabinet();
    }

    public void OnGoToGoGotyaPage()
    {
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene( CommonDefine.eScene.Scene_Gotya, true );
    }

    private void EventChangeGirlPose(CommonDefine.eGirlLookType _lookType, CommonDefine.eCouplePoseType _poseType)
    {
        InitItems();
    }

    #endregion Select Look Item

    #region Utill

    public bool IsHaveSpecialItem()
    {
        if ( Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlSpecialLook( m_ItemIndex ) )
        {
            return true;
        }

        return false;
    }

    public bool IsWearSpecialItem()
    {
        // An item counts as worn only when the saved girl look type is SpecialLook and the saved
        // special look equals this tile's index.
        if ( Singleton<GameBase>.Instance.dataManager.characterData.GetSavedGirlLookType().Equals( CommonDefine.eGirlLookType.SpecialLook ) &&
            Singleton<GameBase>.Instance.dataManager.characterData.GetSavedSpecialLookType().Equals( ( CommonDefine.eGirlSpecialLookType )m_ItemIndex ) )
        {
            return true;
        }

        return false;
    }

    #endregion Data Utill 

    /// <summary>
    /// Unlike the boy tiles, this has no gold price. An unowned item always shows the gotya label
    /// on the Sell frame.
    /// </summary>
    protected void SetStateUI(bool _isWear, bool _isHaveItem)
    {
        selectObj.SetActive(_isWear);

        if (_isWear)
        {
            stateLabel.text = Localization.Get("COMMON_PUT_OFF");

            SetFrameSprite(ShopLookUnit.eCurConsumeType.Wear);
        }
        else if (_isHaveItem)
        {
            stateLabel.text = Localization.Get("COMMON_PUT_ON");

            SetFrameSprite(ShopLookUnit.eCurConsumeType.Have);
        }
        else
        {
            SetFrameSprite(ShopLookUnit.eCurConsumeType.Sell);
            stateLabel.text = Localization.Get("COMMON_GOTYA_ITEM");
        }
    }
}
