/*
 * Runs the shop tile for a boy's couple look, a ShopLookUnit variant where buying, wearing or
 * taking off an item also changes the girl's matching couple outfit. Tiles listen to
 * EVENT_SELECT_COUPLE_BOY so that only one boy's couple look shows as worn. Putting an item on
 * saves the previous boy look and the chosen couple boy, parses the girl's couple look enum, and
 * switches her pose to CoupleLook. Taking it off restores the girl's previous look and replays the
 * boy's saved previous look. A purchase deducts gold, records ownership, wears the item and then
 * queues a change-look popup and a date-unlock popup.
 */
using System;
using UnityEngine;

using MelviRia;

public class CoupleLookShopUnit : ShopLookUnit
{
    /// <summary>
    /// Filled in by BuyLookItemOK with the boy and the date number just before it is queued,
    /// because the popup reads both fields when it opens.
    /// </summary>
    public DateOpenAlertPop dateOpenAlertPop;

    #region Unity LifeCycle

    protected override void OnUnitEnable()
    {
        EventManager.EVENT_SELECT_COUPLE_BOY += EventSelectCoupleBoy;
    }

    protected override void OnUnitDisable()
    {
        EventManager.EVENT_SELECT_COUPLE_BOY -= EventSelectCoupleBoy;
    }

    #endregion Unity LifeCycle

    #region Events

    //어떤애인인가만 체크하면 돼
    void EventSelectCoupleBoy( CommonDefine.eCharacterType _coupleBoyType )
    {
        // The selected boy's own tiles are left alone. Every other boy's tile redraws as not worn,
        // showing either the owned or the for-sale state. A broadcast of Undefine, such as the one
        // the girl's special look sends, therefore resets every couple tile.
        if ( m_CharacterType.Equals( _coupleBoyType ) )
        {
            return;
        }

        bool isHave = IsHaveItem( m_CharacterType, m_BoyLookType, m_LookDataIndex );
        SetStateUI( false, isHave );
    }

    #endregion Events

    #region Super Function 

    /// <summary>
    /// The order matters: gold is deducted in the base call, ownership is saved before wearing, and
    /// the popups are queued last.
    /// </summary>
    protected override void BuyLookItemOK()
    {
        base.BuyLookItemOK();

        //Save Have Item
        SaveHaveState();

        //입기
        DoWearItem( true );

        CreateChangeLookPop();

        Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlAndBoyItemCount( 1 );


        dateOpenAlertPop.openDateBoy = m_CharacterType;
        // Data indices start at 0 and date numbers at 1, so m_LookDataIndex 0 is announced as date
        // 1.
        dateOpenAlertPop.dateIndex = m_LookDataIndex + 1;
        Singleton<GameBase>.Instance.popupManager.AddPopup( dateOpenAlertPop );
    }

    protected override void InitIndivisual()
    {
        base.InitIndivisual();


        // This runs after the base class has set the worn state from the saved LookType and
        // LookDataIndex. A tile whose boy is not the saved couple boy is forced to not worn, even
        // when that boy's saved look matches this item.
        if ( !Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy().Equals( m_CharacterType ) )
        {
            // 지금 입은건 아니지만 이전에 입었다
            bool isHave = IsHaveItem( m_CharacterType, m_BoyLookType, m_LookDataIndex );
            SetStateUI( false, isHave );
        }
    }

    //Call By 다른 유닛의 기본 트리거가 작동 
    protected override void DoWearItem( bool _isPutOn )
    {
        base.DoWearItem( _isPutOn );

        WaitRoomSceneManager.Instance.outSideContents.ShowClothCabinet();


        // A take-off request only counts while the girl is actually in CoupleLook. Otherwise any
        // request becomes a put-on.
        if ( !Singleton<GameBase>.Instance.dataManager.characterData.GetSavedGirlLookType().Equals( CommonDefine.eGirlLookType.CoupleLook ) )
        {
            _isPutOn = true;
        }

        if ( _isPutOn )
        {
            //Save Current State As Boy State 
            Singleton<GameBase>.Instance.dataManager.characterData.SetBoyPrevLook( Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy(), true );

            // Broadcasting the couple boy first lets the other boys' tiles clear their worn marker
            // before the boy-look event refreshes this boy's tiles.
            EventManager.EVENT_SELECT_COUPLE_BOY( m_CharacterType );
            EventManager.EVENT_SELECT_BOY_LOOK( m_CharacterType, m_BoyLookType, m_LookDataIndex );
            Singleton<GameBase>.Instance.dataManager.characterData.SaveCoupleLookBoy( m_CharacterType );


            CommonDefine.eGirlCoupleLookType girlCurLook;
            string intstr = string.Format( "{0}_{1}", m_CharacterType, m_LookDataIndex );
            // The enum member name is built as character type and data index joined by "_", so
            // index 2 of a boy gives "<type>_2". Enum.Parse throws ArgumentException when no
            // member has that name.
            girlCurLook = ( CommonDefine.eGirlCoupleLookType )Enum.Parse( typeof( CommonDefine.eGirlCoupleLookType ), intstr );
            Singleton<GameBase>.Instance.dataManager.characterData.SaveGirlCoupleLook( girlCurLook );

            EventManager.EVENT_CHANGE_GIRL_POSE( CommonDefine.eGirlLookType.CoupleLook, CommonDefine.eCouplePoseType.NowPose );

            EventManager.EVENT_GIRL_WEAR_ITEM();
        }
        else
        {
            //Set Load Last State
            ResetGirlLook();
            EventManager.EVENT_CHANGE_GIRL_POSE( CommonDefine.eGirlLookType.NormalLook, CommonDefine.eCouplePoseType.NowPose );

            string typeIndexStr = string.Format( "PrevLookType_{0}", m_CharacterType );
            string dataIndexStr = string.Format( "PrevLookDataIndex_{0}", m_CharacterType );

            // The default is DefaultLook with index "0" when no previous look was saved.
            // Convert.ToInt32 below throws on stored text that is not numeric.
            string lookTypeIndex = Singleton<GameBase>.Instance.dataManager.GetData( typeIndexStr,
                                                                        CommonDefine.eBoyLookType.DefaultLook.ToString() );

            string lastIndex = Singleton<GameBase>.Instance.dataManager.GetData( dataIndexStr,
                                                                                    "0" );

            CommonDefine.eBoyLookType girlCurLook = CommonDefine.eBoyLookType.DefaultLook;

            girlCurLook = ( CommonDefine.eBoyLookType )Enum.Parse( typeof( CommonDefine.eBoyLookType ), lookTypeIndex );
            EventManager.EVENT_SELECT_BOY_LOOK( m_CharacterType, girlCurLook, Convert.ToInt32( lastIndex ) );
        }
    }

    void CreateChangeLookPop()
    {
        changeLookPop.itemName.text = lookNameLabel.text;
        changeLookPop.changeLookBoyType = m_CharacterType;
        changeLookPop.attractionLabel.text = string.Empty;

        // The couple purchase popup receives 100. The girl's special look uses 50.
        changeLookPop.twitterValue = 100;

        changeLookPop.showType = ChangeLookPop.eShowType.couple;

        ChangeLookEffect();

        Singleton<GameBase>.Instance.popupManager.AddPopup( changeLookPop );
    }

    void ChangeLookEffect()
    {
        AudioController.Play( "effect_changelook1" );
    }

    #endregion Popup

    #region Process

    void ResetGirlLook()
    {
        // Restores the girl's previous look from character data.
        Singleton<GameBase>.Instance.dataManager.characterData.SetGirlPrevLook();
    }

    #endregion Process
}
