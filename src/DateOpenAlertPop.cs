/*
 * Shows which boy's date a purchase has opened and offers a jump to date selection. The caller
 * must set openDateBoy and dateIndex before the popup opens, because OnOpenPopup builds the
 * localized text and the boy sprite name from them.
 */
using UnityEngine;
using MelviRia;

public class DateOpenAlertPop : RPopupController
{
    //which boy date unlocked
    [HideInInspector]
    public CommonDefine.eCharacterType openDateBoy;

    //date index
    [HideInInspector]
    public int dateIndex;

    public UILabel alertLabel;
    public UISprite boySprite;

    public void OnGoDatePage ()
    {
        // The boy is stored in character data before the scene change, then the popup closes.
        Singleton<GameBase>.Instance.dataManager.characterData.selectDateBoy = openDateBoy;
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene( CommonDefine.eScene.Scene_SelectDate, false );

        OnClosePopup();
    }

    public override void OnOpenPopup()
    {
        base.OnOpenPopup();

        string boyName = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName( openDateBoy );

        string labelFormat = Localization.Get( "SPECIAL_DATE_OPEN_ALERT" );

        // The localized format receives the boy's name as {0} and the date number as {1}.
        string resultStr = string.Format( labelFormat, boyName, dateIndex );

        alertLabel.text = resultStr;

        // The sprite name is "ch_p6_" followed by the enum member name of the boy.
        boySprite.spriteName = string.Format( "ch_p6_{0}", openDateBoy.ToString() );
    }
}
