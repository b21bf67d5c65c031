/*
 * Base tile for a boy look in the shop. InitLookUnit sets it up, and it then draws one of three
 * states from saved data: worn, owned or for sale. Worn is derived from the LookType_ and
 * LookDataIndex_ keys, and owned from the HaveBoyLook_ key. Selecting the tile takes the item off,
 * puts it on, opens a gold purchase confirmation, or offers the gotya page. Each path except the
 * ones handled manually by a subclass ends with a cloud save. Subclasses plug in through the
 * virtual hooks OnUnitEnable, OnUnitDisable, InitIndivisual, DoWearItem, BuyLookItemOK and
 * SetStateUIMenually. Tiles of the same character refresh together through EVENT_SELECT_BOY_LOOK.
 */
using System;
using UnityEngine;

using MelviRia;

public class ShopLookUnit : MonoBehaviour
{
    /// <summary>
    /// The integer value becomes the sprite suffix, starting at 1. A frame type of pinkFrame yields
    /// "shop_box2_3" and "shop_pricetag2_3".
    /// </summary>
    public enum eFrameSpriteType : int
    {
        greenFrame = 1,
        blueFrame,
        pinkFrame,
        Undefine,
    }

    /// <summary>
    /// Sell is 0, Wear is 1 and Have is 2. These values index frameSpriteTypeArr.
    /// </summary>
    public enum eCurConsumeType : int
    {
        Sell,
        Wear,
        Have,
        MAXCOUNT,
        Undefine = MAXCOUNT + 1,
    }

    public enum eItemBuyType : int
    {
        gold,
        gotya,
        MAXCOUNT,
        Undefine = MAXCOUNT + 1,
    }

    public eItemBuyType curBuyType = eItemBuyType.Undefine;
    public ChangeLookPop changeLookPop;
    public eFrameSpriteType[] frameSpriteTypeArr;

    public UISprite frameSprite;
    public UISprite frameTagSprite;
    public BuyItemConfirmPop buyItemConfirmPop;
    /// <summary>
    /// Data indices listed here bypass the normal selection flow and boy-look events, and are
    /// passed to SetItemMenually instead.
    /// </summary>
    public int[] menuallyItemIndexArr;

    public UISprite goldIcon;
    public UISprite iconSprite;
    public UILabel lookNameLabel;
    public UILabel stateLabel;
    public GameObject selectObj;

    public UIDragScrollView dragScrollView;

    protected CommonDefine.eCharacterType m_CharacterType;
    protected CommonDefine.eBoyLookType m_BoyLookType;
    protected int m_LookDataIndex;

    /// <summary>
    /// Kept as text because it is shown on the label and handed to the purchase popup. It is
    /// converted back to an integer only when gold is deducted.
    /// </summary>
    string m_BuyValue = "0";
    string m_AdjustKey = string.Empty;

    bool m_IsInitUnit;
    bool m_IsStarted;

    #region Unity LifeCycle

    void OnEnable()
    {
        EventManager.EVENT_SELECT_BOY_LOOK += EventSelectBoyLook;

        // The first attach happens in Start; later enables re-attach the subclass hooks here.
        if ( m_IsStarted )
        {
            OnUnitEnable();
        }

        // Redrawing on re-enable picks up any changes made while the tile was disabled. This is
        // skipped until InitLookUnit has supplied the item data.
        if ( m_IsInitUnit )
        {
            RefreshObject();
        }
    }

    protected void Start()
    {
        // Subclass event hooks are attached first in Start, detached in OnDisable and re-attached
        // in OnEnable when the tile is enabled again.
        OnUnitEnable();
        m_IsStarted = true;
    }

    void OnDisable()
    {
        OnUnitDisable();
        EventManager.EVENT_SELECT_BOY_LOOK -= EventSelectBoyLook;
    }

    virtual protected void OnUnitEnable()
    {

    }

    virtual protected void OnUnitDisable()
    {

    }

    #endregion Unity LifeCycle

    #region Init Unit

    public void InitLookUnit( string _iconSpriteName, string _iconName, UIScrollView _scrollView,
                                CommonDefine.eCharacterType _characterType,
                                    CommonDefine.eBoyLookType _lookType, int _dataIndex, int _buyValue, string _adjustKey )
    {
        // Trim('"') strips quote characters left over from JSON text at either end.
        iconSprite.spriteName = _iconSpriteName.Trim( '"' );
        iconSprite.MakePixelPerfect();

        lookNameLabel.text = _iconName.Trim( '"' );
        dragScrollView.scrollView = _scrollView;

        m_LookDataIndex = _dataIndex;
        m_CharacterType = _characterType;
        m_BoyLookType = _lookType;
        m_BuyValue = _buyValue.ToString();
        m_AdjustKey = _adjustKey;

        m_IsInitUnit = true;

        SetStateUI();
        InitIndivisual();
    }

    protected void SetFrameSprite( eCurConsumeType _consumeType )
    {
        string frameSpriteStr = "shop_box2_{0}";
        string tagSpriteStr = "shop_pricetag2_{0}";

        // Throws IndexOutOfRangeException if the array is shorter than the consume type value
        // requires.
        int frameIndex = ( int )frameSpriteTypeArr[ ( int )_consumeType ];

        frameSprite.spriteName = string.Format( frameSpriteStr, frameIndex );
        frameSprite.MakePixelPerfect();

        frameTagSprite.spriteName = string.Format( tagSpriteStr, frameIndex );
        frameTagSprite.MakePixelPerfect();
    }

    void RefreshObject()
    {
        SetStateUI();
        InitIndivisual();
    }

    virtual protected void InitIndivisual()
    {

    }

    #endregion Init Unit 

    #region Events

    virtual protected void EventSelectBoyLook( CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _lookIndex )
    {
        // Tiles listed in menuallyItemIndexArr ignore the broadcast.
        if ( IsMenuallyItem( m_LookDataIndex ) )
            return;

        if ( !m_CharacterType.Equals( _characterType ) )
        {
            return;
        }

        // Both branches re-read saved state. The tile just worn shows as worn, and the tile of the
        // same character that was worn before drops back to owned.
        if ( m_CharacterType.Equals( _characterType ) &&
            m_BoyLookType.Equals( _boyLookType ) &&
             m_LookDataIndex.Equals( _lookIndex ) )
        {
            SetStateUI();
        }
        else
        {
            // 이전 착용했던 1개만 해제 한다
            SetStateUI();
        }
    }

    virtual protected void SetItemMenually( CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _lookIndex )
    {

    }

    bool IsMenuallyItem( int _dataIndex )
    {
        for ( int i = 0; i < menuallyItemIndexArr.Length; i++ )
        {
            if ( _dataIndex.Equals( menuallyItemIndexArr[ i ] ) )
            {
                return true;
            }
        }

        return false;
    }

    protected bool IsHaveItem( CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _lookType, int _dataIndex )
    {
        string huavStr = string.Format( "HaveBoyLook_{0}_{1}_{2}",
                                                        _characterType, _lookType, _dataIndex );

        // A missing key reads as "false". Convert.ToBoolean accepts only "true" or "false",
        // ignoring case, and throws FormatException on any other text.
        string hvValueStr = Singleton<GameBase>.Instance.dataManager.GetData( huavStr, "false" );

        return Convert.ToBoolean( hvValueStr );
    }

    protected bool IsWearItem( CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _lookType, int _dataIndex )
    {
        string typeIndexStr = string.Format( "LookType_{0}", _characterType );
        string lookTypeValueStr = Singleton<GameBase>.Instance.dataManager.GetData( typeIndexStr,
                                                                    CommonDefine.eBoyLookType.DefaultLook.ToString() );
        string dataIndexStr = string.Format( "LookDataIndex_{0}", _characterType );
        string lastValueStr = Singleton<GameBase>.Instance.dataManager.GetData( dataIndexStr, "0" );

        // Compares against the stored text. With nothing saved, a DefaultLook item with index 0
        // counts as worn.
        if ( lookTypeValueStr.Equals( _lookType.ToString() ) && lastValueStr.Equals( _dataIndex.ToString() ) )
        {
            return true;
        }

        return false;
    }

    protected void SetStateUI()
    {
        SetStateUI( IsWearItem( m_CharacterType, m_BoyLookType, m_LookDataIndex ),
                        IsHaveItem( m_CharacterType, m_BoyLookType, m_LookDataIndex ) );
    }
    
    protected void SetStateUI( bool _isWear, bool _isHaveItem )
    {
        // The gold icon is hidden first and shown again only for an unowned item sold for gold.
        goldIcon.gameObject.SetActive( false );

        selectObj.SetActive( _isWear );

        if ( _isWear )
        {
            stateLabel.text = Localization.Get( "COMMON_PUT_OFF" );

            SetFrameSprite( eCurConsumeType.Wear );
        }
        else if ( _isHaveItem )
        {
            stateLabel.text = Localization.Get( "COMMON_PUT_ON" );

            SetFrameSprite( eCurConsumeType.Have );
        }
        else
        {
            // Only gold items write the price to the label. For any other buy type, the label
            // keeps whatever text it already had.
            switch ( curBuyType )
            {
                case eItemBuyType.gold:

                    stateLabel.text = m_BuyValue.ToString();
                    goldIcon.gameObject.SetActive( true );

                    break;
            }

            SetFrameSprite( eCurConsumeType.Sell );
        }

        // Called last, so subclass adjustments override the default drawing.
        SetStateUIMenually();
    }

    virtual protected void SetStateUIMenually()
    {

    }

    #endregion Events

    #region Select Look Item

    public void OnSelectLookItem()
    {
        // The order of checks is manual item, then worn (take off), then owned (put on), then for
        // sale.
        if ( IsMenuallyItem( m_LookDataIndex ) )
        {
            SetItemMenually( m_CharacterType, m_BoyLookType, m_LookDataIndex );
        }
        else if ( IsWearItem( m_CharacterType, m_BoyLookType, m_LookDataIndex ) )
        {
            Debug.LogFormat( "=======================IsWearItem : {0} / {1}\t/\t{2}", m_CharacterType, m_BoyLookType, m_LookDataIndex );
            DoWearItem( false );
            ChangeLookParticle();
        }
        else if ( IsHaveItem( m_CharacterType, m_BoyLookType, m_LookDataIndex ) )
        {
            DoWearItem( true );
            Debug.LogFormat( "=======================IsHaveItem : {0} / {1}\t/\t{2}", m_CharacterType, m_BoyLookType, m_LookDataIndex );

            if ( Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType().Equals( m_CharacterType ) )
            {
                //Play Sound
                AudioController.Play( "effect_changelook1" );
                Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle( CommonParticleManager.eCommonParticle.changeLook );
            }
            ChangeLookParticle();
        }
        else
        {
            if ( curBuyType.Equals( eItemBuyType.gold ) )
            {
                OpenBuyItemConfirmPop();
            }
            else
            {
                Singleton<GameBase>.Instance.popupManager.CreateCommonPopup( gameObject, "OnGoToGoGotyaPage",
                                                                                        string.Empty,
                                                                                        Localization.Get( "COMMON_ALERT" ),
                                                                                        Localization.Get( "GO_TO_GOTYA" ),
                                                                                        Localization.Get( "COMMON_OK" ),
                                                                                        Localization.Get( "COMMON_CANCEL" ),
                                                                                        false, false );
            }
        }

        Singleton<GameBase>.Instance.dataManager.SaveCloud();
    }

    public void ChangeLookParticle()
    {
        if ( m_BoyLookType.Equals( CommonDefine.eBoyLookType.SpinOffLook ) ||
            m_BoyLookType.Equals( CommonDefine.eBoyLookType.SpecialLook ) )
        {
            // Spin-off and special looks play the effect only when this boy is the one currently
            // invited. Every other look type always plays it.
            if ( Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType().Equals( m_CharacterType ) )
            {
                //Play Sound
                AudioController.Play( "effect_changelook1" );
                Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle( CommonParticleManager.eCommonParticle.changeLook );
            }
        }
        else
        {
            //Play Sound
            AudioController.Play( "effect_changelook1" );
            Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle( CommonParticleManager.eCommonParticle.changeLook );
        }
    }


    virtual protected void OnSelectLookItemIndividual()
    {

    }

    #endregion Select Look Item

    #region Go To Gotya Popup

    public void OnGoToGoGotyaPage()
    {
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene( CommonDefine.eScene.Scene_Gotya, true );
    }

    #endregion Go To Gotya Popup 

    #region Buy Popup

    protected void OpenBuyItemConfirmPop()
    {
        buyItemConfirmPop.itemNameLabel.text = lookNameLabel.text;
        buyItemConfirmPop.sellPriceLabel.text = m_BuyValue;
        buyItemConfirmPop.iconSprite.spriteName = iconSprite.spriteName;
        buyItemConfirmPop.frameSprite.spriteName = frameSprite.spriteName;
        buyItemConfirmPop.frameTagSprite.spriteName = frameTagSprite.spriteName;
        buyItemConfirmPop.originPriceLabel.text = string.Empty;
        buyItemConfirmPop.sendMsgObject = gameObject;
        // The confirm popup receives this gameObject and the method name as text, so renaming
        // CheckBuyLookItem breaks the purchase callback.
        buyItemConfirmPop.sendMsgMethodName = "CheckBuyLookItem";
        buyItemConfirmPop.adjustKey = m_AdjustKey;

        Singleton<GameBase>.Instance.popupManager.OpenPopupForce( buyItemConfirmPop );
    }

    void CheckBuyLookItem()
    {
        //Can Buy BY Value
        if ( Singleton<GameBase>.Instance.goodsManager.IsCanBuyValue( m_BuyValue, true, null ) )
        {
            BuyLookItemOK();
        }
    }

    //Call By 구입하는 애가 호출한다 , 구입은 전부 커플룩으로 처리한다
    virtual protected void DoWearItem( bool _isPutOn )
    {
        CreateBoyLookChangePop( m_CharacterType );
    }

    void CreateBoyLookChangePop( CommonDefine.eCharacterType _boyType )
    {
    }

    virtual protected void BuyLookItemOK()
    {
        //재화 차감
        int value = Convert.ToInt32( m_BuyValue ) * -1;
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue( CommonDefine.eGoodsType.Gold, value.ToString() );
    }

    virtual protected void SaveHaveState ()
    {
        string huavStr = string.Format( "HaveBoyLook_{0}_{1}_{2}",
                                        m_CharacterType, m_BoyLookType, m_LookDataIndex );

        // After this call, IsHaveItem reads "true" for the item, so the tile shows as owned.
        Singleton<GameBase>.Instance.dataManager.SaveCurData( huavStr, "true" );
    }

    #endregion Buy Popup 
}
