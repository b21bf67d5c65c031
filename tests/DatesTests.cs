/*
 * Drives the date, his-room and closet screens through their handlers and checks what they save. A
 * test seeds PlayerPrefs before Boot so the game starts from those values. It then opens a scene
 * with Open, presses handlers named as Class.Method (sometimes with a target after a colon) and
 * runs frames. Results come back through Data.GetData as saved strings compared exactly, so "True"
 * and "true" differ.
 */
using UnityEngine;
using Xunit;
using static CommonDefine;

public class DatesTests : TestWorld
{
    /// <summary>
    /// For the wait room, HadTodaysWaitRoomPopups runs first. After the change, 90 frames run
    /// before the active scene is compared with the enum name, so a load that has not finished
    /// fails the assert.
    /// </summary>
    private static void Open(eScene scene)
    {
        if (scene == eScene.Scene_WaitRoom)
        {
            HadTodaysWaitRoomPopups();
        }
        GameBase.Instance.sceneManager.OnChangeScene(scene, false);
        Frames(90);
        Assert.Equal(scene.ToString(), ActiveScene);
    }

    /// <summary>The scene's units of a type in the order they were built, to press one that is not the first.</summary>
    private static T[] All<T>() where T : Object
    {
        // FindObjectsOfType gives Object[], so each entry is cast back to T to pick a unit by
        // position.
        return System.Array.ConvertAll(Object.FindObjectsOfType(typeof(T)), o => (T)o);
    }

    /// <summary>The popup of type T the game opened last (copies are opened under the popup root).</summary>
    private static T Popup<T>() where T : RPopupController
    {
        T last = null;
        foreach (Transform popup in GameBase.Instance.popupManager.popupRoot.transform)
        {
            // A child without T keeps the earlier match. With children CommonPop,
            // BuyItemConfirmPop, CommonPop, Popup<CommonPop> returns the third; with no match, the
            // NotNull assert fails.
            last = popup.GetComponent<T>() ?? last;
        }
        Assert.NotNull(last);
        return last;
    }

    private static void Ok()
    {
        // Confirms the newest buy confirmation, then gives its result 90 frames.
        Popup<BuyItemConfirmPop>().OnOk();
        Frames(90);
    }

    private static int Gold()
    {
        return int.Parse(Data.GetData("CanBuyValue", "0"));
    }

    private static void OpenCloset()
    {
        Open(eScene.Scene_WaitRoom);
        Tap("OutSideContents.OnClothCabinet");
    }

    /// <summary>Buys her casual hair in the closet and closes the look popup; the unit is returned to press again.</summary>
    private static CabinetMyLookUnit BuyCasualHair()
    {
        // Array.Find gives null when no unit has Casual and Hair, and the next call then throws.
        CabinetMyLookUnit hair = System.Array.Find(All<CabinetMyLookUnit>(), u => u.thisLookType == eGirlNormalLookType.Casual && u.thisLookPart == eNormalLookParts.Hair);
        // Selecting an unowned part opens a buy confirmation, which Ok accepts.
        hair.OnSelectItem();
        Frames(90);
        Ok();
        Tap("ChangeLookPop.OnClosePopup");
        return hair;
    }

    [Fact]
    public void ANormalDateStartsItsStory()
    {
        Boot();
        Open(eScene.Scene_WaitRoom);
        Tap("WaitRoomSceneManager.OnStartDateBtn");
        Assert.Equal("Scene_SelectDate", ActiveScene);
        Tap("DateStoryInfoController.OnSelectBoyBtn:boy_3");
        Tap("DateSelectController.OnSelectDateBtn:NormalDate_2");
        Tap("DateTipBoxController.OnGoDateBtn");

        // The story holds a path joining the language folder, NormalDate_2 and boy_3, and the
        // chosen boy is saved.
        Assert.Equal("Scene_Story", ActiveScene);
        StoryResourceData story = Data.storyData.storyResourceData;
        Assert.Equal("Datas/EN/DateData/DateStory/NormalDate_2_boy_3", story.loadFilePath);
        Assert.Equal(eScriptType.NormalDate_2, story.scriptType);
        Assert.Equal("boy_3", story.storyInfo.StoryKey);
        Assert.Equal(eCharacterType.boy_3, Data.characterData.selectDateBoy);

        // Its last page is an end illustration, kept for the record; the date then returns to the date selection.
        Tap("StoryCoverManager.OnClose");
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        // The flag key joins the script and the boy, and its value is the capitalised string
        // "True".
        Assert.Equal("True", Data.GetData("OpenIllust_NormalDate_2_boy_3"));
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Assert.Equal("Scene_SelectDate", ActiveScene);
    }

    [Fact]
    public void ASpecialDateOpensWithItsCoupleLookBoughtAndWorn()
    {
        // Prefs set before Boot are what the game starts from; 500 gold covers the 300 the couple
        // look costs.
        PlayerPrefs.SetString("CanBuyValue", "500");
        Boot();
        Open(eScene.Scene_SelectDate);
        Tap("DateStoryInfoController.OnSelectBoyBtn:boy_2");
        Tap("DateSelectController.OnSelectDateBtn:SpecialDate_1");
        Tap("DateTipBoxController.OnGoDateBtn");
        // Without the couple look the date does not start, and a popup names the outfit to buy.
        Assert.Equal("Scene_SelectDate", ActiveScene);
        Assert.Contains("Buy the couple look Couple outfit 1 first.", Popup<CommonPop>().mentLabel.text);
        Tap("CommonPop.OnOK");

        Tap("DateCoupleLookUnit.OnSelectUnit");
        Ok();
        Tap("ChangeLookPop.OnClosePopup");
        // Gold falls from 500 to 200, boy_2's look 0 is owned, and she wears it as a couple look
        // indexed by the enum's int.
        Assert.Equal("200", Data.GetData("CanBuyValue", "0"));
        Assert.Equal("true", Data.GetData("HaveBoyLook_boy_2_CoupleLook_0", "false"));
        Assert.Equal("CoupleLook", Data.GetData("GirlLookType", ""));
        Assert.Equal(((int)eGirlCoupleLookType.boy_2_0).ToString(), Data.GetData("GirlCoupleLookIndex", ""));

        Tap("DateTipBoxController.OnGoDateBtn");
        Assert.Equal("Scene_Story", ActiveScene);
        Assert.Equal("Datas/EN/DateData/DateStory/SpecialDate_1_boy_2", Data.storyData.storyResourceData.loadFilePath);
        // The first visit records one ticket for this date and boy.
        Assert.Equal("1", Data.GetData("CurScriptGotyaTicket_SpecialDate_1_boy_2", "0"));
    }

    [Fact]
    public void ASpecialDateGivesItsTicketOnlyOnce()
    {
        // Seeds boy_1's first couple look as owned and worn, and its ticket reward as already
        // taken.
        PlayerPrefs.SetString("HaveBoyLook_boy_1_CoupleLook_0", "true");
        PlayerPrefs.SetString("CoupleLookBoyType", "boy_1");
        PlayerPrefs.SetString("GirlLookType", "CoupleLook");
        PlayerPrefs.SetString("GirlCoupleLookIndex", ((int)eGirlCoupleLookType.boy_1_0).ToString());
        PlayerPrefs.SetString("Reward_SpecialDate_1_boy_1_GotyaTicket", "true");
        Boot();
        Open(eScene.Scene_SelectDate);
        // No boy is tapped; the checked key shows that boy_1 is the date's boy.
        Tap("DateSelectController.OnSelectDateBtn:SpecialDate_1");
        Tap("DateTipBoxController.OnGoDateBtn");

        Assert.Equal("Scene_Story", ActiveScene);
        // The taken reward leaves the ticket count at "0".
        Assert.Equal("0", Data.GetData("CurScriptGotyaTicket_SpecialDate_1_boy_1", "0"));
    }

    [Fact]
    public void APreviewOpensAfterTheVideo()
    {
        PlayerPrefs.SetString("GirlFirstlName", "Kim");
        PlayerPrefs.SetString("GirlLastlName", "Yuna");
        Boot();
        Open(eScene.Scene_SelectDate);
        Tap("DateStoryInfoController.OnSelectBoyBtn:boy_2");
        Tap("DateSelectController.OnSelectDateBtn:NormalDate_2");
        Tap("DateTipBoxController.OnShowPreviewBtn");

        DatePreviewController preview = Find<DatePreviewController>();
        Assert.Equal("Movie Night", preview.storyTitle.text);
        Assert.Equal(2, preview.ScriptRoot.transform.childCount);
        // The second of the two lines carries "Yuna", the value seeded under GirlLastlName.
        Assert.Equal("Movie Night? Let's go, Yuna.", preview.ScriptRoot.transform.GetChild(1).GetComponent<DateScriptUnit>().scriptLabel.text);

        Tap("DatePreviewController.OnCloseLayer");
        Assert.False(preview.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ACoupleLookIsRefusedWhenGoldIsShortAndASpecialDateWantsItWorn()
    {
        // With 100 gold and boy_1's second couple look owned but not worn, the warning asks to put
        // it on rather than buy it.
        PlayerPrefs.SetString("CanBuyValue", "100");
        PlayerPrefs.SetString("HaveBoyLook_boy_1_CoupleLook_1", "true");
        Boot();
        Open(eScene.Scene_SelectDate);
        Tap("DateSelectController.OnSelectDateBtn:SpecialDate_2");
        Tap("DateTipBoxController.OnGoDateBtn");
        Assert.Equal("Scene_SelectDate", ActiveScene);
        Assert.Contains("Put on the couple look Couple outfit 2 first.", Popup<CommonPop>().mentLabel.text);
        Tap("CommonPop.OnOK");

        Tap("DateCoupleLookUnit.OnSelectUnit");
        Ok();
        // Confirming with 100 gold, below the 300 this look costs in the closet test, spends
        // nothing and grants nothing.
        Assert.Equal("100", Data.GetData("CanBuyValue", "0"));
        Assert.Equal("false", Data.GetData("HaveBoyLook_boy_1_CoupleLook_0", "false"));
    }

    [Fact]
    public void HisRoomShowsHisLinesAndLeadsToAnotherRoom()
    {
        Boot();
        Open(eScene.Scene_WaitRoom);
        Tap("WaitRoomSceneManager.OnHisRoomBtn");
        Tap("ChoiceHisRoomUnit.OnSelectUnit:boy_3");
        Tap("ChoiceHisRoomPop.OnEnterHisRoom");
        Assert.Equal("Scene_HisRoom", ActiveScene);
        HisRoomSceneManager room = Find<HisRoomSceneManager>();
        Assert.Equal("Room of Chris", room.roomNameLabel.text);
        // Any of these three lines passes, because the test does not fix which one is shown.
        Assert.Contains(room.boyMentMng.mentLabel.text, new[] { "Welcome to my room.", "Don't look at the mess\nover there.", "Stay a little longer." });

        Tap("HisRoomSceneManager.OnChangeOtherRoomBtn");
        Tap("ChoiceHisRoomUnit.OnSelectUnit:boy_5");
        Tap("ChoiceHisRoomPop.OnEnterHisRoom");
        Assert.Equal("Room of Evan", Find<HisRoomSceneManager>().roomNameLabel.text);
    }

    [Fact]
    public void HisSpinOffItemsAreBoughtWornAndOpenHisStory()
    {
        PlayerPrefs.SetString("CanBuyValue", "500");
        PlayerPrefs.SetString("SpinOffStory_boy_1", "0");
        Boot();
        Open(eScene.Scene_HisRoom);

        Tap("SpinOffItemUnit.OnSelectItem");
        Ok();
        Tap("ChangeLookPop.OnClosePopup");
        // The accessory costs 100 (500 to 400) and is owned and worn at once; these flags use
        // "True" while look flags use "true".
        Assert.Equal("400", Data.GetData("CanBuyValue", "0"));
        Assert.Equal("True", Data.GetData("HaveSpinOffAcc_boy_1", "False"));
        Assert.Equal("True", Data.GetData("WearSpinOffAcc_boy_1", "False"));

        // Tap presses the first unit, so the second is pressed directly and given 90 frames.
        All<SpinOffItemUnit>()[1].OnSelectItem();
        Frames(90);
        Ok();
        Tap("ChangeLookPop.OnClosePopup");
        // The second item costs 300 (400 to 100) and puts boy_1 in spin-off look 1.
        Assert.Equal("100", Data.GetData("CanBuyValue", "0"));
        Assert.Equal("true", Data.GetData("HaveBoyLook_boy_1_SpinOffLook_1", "false"));
        Assert.Equal("SpinOffLook", Data.GetData("LookType_boy_1", ""));
        Assert.Equal("1", Data.GetData("LookDataIndex_boy_1", ""));

        All<SpinOffItemUnit>()[1].OnSelectItem();
        Frames(90);
        // Pressing the worn look again takes it off, back to his default look.
        Assert.Equal("DefaultLook", Data.GetData("LookType_boy_1", ""));

        Tap("SpinOffStoryUnit.OnStoryBtn");
        Assert.Equal("Scene_Story", ActiveScene);
        Assert.Equal("Datas/EN/SpinOffStory/SpinOffStory_boy_1_0", Data.storyData.storyResourceData.loadFilePath);
        // The story records the room it was opened from as its back scene.
        Assert.Equal(eScene.Scene_HisRoom, Data.storyData.backScene);
    }

    [Fact]
    public void HisItemIsRefusedWhenGoldIsShortAndAClosedStoryStaysShut()
    {
        PlayerPrefs.SetString("CanBuyValue", "50");
        Boot();
        Open(eScene.Scene_HisRoom);

        // With 50 gold, below the accessory's 100, a popup mentioning gold opens and nothing is
        // spent or owned.
        Tap("SpinOffItemUnit.OnSelectItem");
        Assert.Contains("gold", Popup<CommonPop>().mentLabel.text.ToLower());
        Assert.Equal("50", Data.GetData("CanBuyValue", "0"));
        Assert.Equal("False", Data.GetData("HaveSpinOffAcc_boy_1", "False"));
        Tap("CommonPop.OnCancel");

        // Without the next outfit, the story button keeps the room and shows a tip instead.
        Tap("SpinOffStoryUnit.OnStoryBtn");
        Assert.Equal("Scene_HisRoom", ActiveScene);
        Assert.Equal("Buy the next outfit to open this story.", Find<HisRoomTip>().tipMentLabel.text);
    }

    [Fact]
    public void TheClosetSellsAGirlsLookPartAndHerCharmFollows()
    {
        PlayerPrefs.SetString("CanBuyValue", "500");
        Boot();
        OpenCloset();
        CharacterData girl = Data.characterData;
        float charm = girl.GetGirlAttractionValue();
        // Expected gold is read before buying: 500 gives "400".
        string gold = (Gold() - 100).ToString();

        CabinetMyLookUnit hair = BuyCasualHair();
        Assert.Equal(gold, Data.GetData("CanBuyValue", "0"));
        Assert.Contains("Casual_Hair", Data.GetData("GirlLookHaveData", ""));
        Assert.True(girl.IsGirlWearLook(eGirlNormalLookType.Casual, eNormalLookParts.Hair));
        // The casual hair adds 10 to her charm.
        Assert.Equal(charm + 10, girl.GetGirlAttractionValue());

        // A second press takes the part off without a refund.
        hair.OnSelectItem();
        Frames(90);
        Assert.False(girl.IsGirlWearLook(eGirlNormalLookType.Casual, eNormalLookParts.Hair));
        Assert.Equal(gold, Data.GetData("CanBuyValue", "0"));
    }

    [Fact]
    public void ALookPartPickedOverACoupleLookGoesOnTheOutfitWornBeforeIt()
    {
        PlayerPrefs.SetString("CanBuyValue", "500");
        PlayerPrefs.SetString("GirlLookType", "CoupleLook");
        // She wears a couple look while her earlier outfit list is 0,3,3,3,3 and the current one
        // is all zeros.
        PlayerPrefs.SetString("GirlPrevWearLookIndexList", "0,3,3,3,3");
        PlayerPrefs.SetString("GirlWearLookIndexList", "0,0,0,0,0");
        PlayerPrefs.SetString("CoupleLookBoyType", "boy_1");
        PlayerPrefs.SetString("LookType_boy_1", "CoupleLook");
        PlayerPrefs.SetString("HaveBoyLook_boy_1_CoupleLook_0", "true");
        Boot();
        OpenCloset();

        BuyCasualHair();
        // The result is the earlier list with its second entry changed from 3 to 2, not the
        // all-zero current list.
        Assert.Equal("0,2,3,3,3", Data.GetData("GirlWearLookIndexList", ""));
    }

    [Fact]
    public void TheClosetSellsACoupleLookThatDressesThemBoth()
    {
        PlayerPrefs.SetString("CanBuyValue", "500");
        Boot();
        OpenCloset();
        Tap("ClothRoomTapController.OnTapBtn:coupleLook");
        // Read after switching to the couple tab: 500 gives "200".
        string gold = (Gold() - 300).ToString();

        // The first active shop unit, as a tap finds it: the row's own template unit is put away.
        Tap("ShopLookUnit.OnSelectLookItem");
        Ok();
        Tap("ChangeLookPop.OnClosePopup");
        // Buying also opens an alert popup that must be closed.
        Tap("DateOpenAlertPop.OnClosePopup");
        Assert.Equal(gold, Data.GetData("CanBuyValue", "0"));
        Assert.Equal("true", Data.GetData("HaveBoyLook_boy_1_CoupleLook_0", "false"));
        Assert.Equal("boy_1", Data.GetData("CoupleLookBoyType", ""));
        Assert.Equal("CoupleLook", Data.GetData("LookType_boy_1", ""));
        Assert.Equal("CoupleLook", Data.GetData("GirlLookType", ""));

        // A second press takes the couple look off both of them and keeps the gold.
        Tap("ShopLookUnit.OnSelectLookItem");
        Assert.Equal("DefaultLook", Data.GetData("LookType_boy_1", ""));
        Assert.Equal("NormalLook", Data.GetData("GirlLookType", ""));
        Assert.Equal(gold, Data.GetData("CanBuyValue", "0"));
    }

    [Fact]
    public void HisSpecialLookFromTheGotyaIsWornAndTakenOff()
    {
        // Seeds one owned special look, boy_2's index 1, in the boy-dash-index form the list uses.
        PlayerPrefs.SetString("BoyHaveSpecialLookIndexList", "boy_2-1");
        Boot();
        OpenCloset();
        Tap("ClothRoomTapController.OnTapBtn:specialLook");

        SpecialLookShopUnit[] looks = All<SpecialLookShopUnit>();
        // The fourth unit is the owned one: pressing it puts boy_2 in special look 1, and pressing
        // again takes it off.
        looks[3].OnSelectLookItem();
        Frames(90);
        Assert.Equal("SpecialLook", Data.GetData("LookType_boy_2", ""));
        Assert.Equal("1", Data.GetData("LookDataIndex_boy_2", ""));
        Tap("ChangeLookPop.OnClosePopup");

        looks[3].OnSelectLookItem();
        Frames(90);
        Assert.Equal("DefaultLook", Data.GetData("LookType_boy_2", ""));

        // The third unit is not owned, so a gotya popup opens and his look stays default.
        looks[2].OnSelectLookItem();
        Frames(90);
        Assert.Contains("gotya", Popup<CommonPop>().mentLabel.text.ToLower());
        Assert.Equal("DefaultLook", Data.GetData("LookType_boy_2", ""));
        Tap("CommonPop.OnCancel");

        Tap("ClothCabinetManager.OnExitBtn");
        // Exit hides the cabinet object while the manager stays findable.
        Assert.False(Find<ClothCabinetManager>().cabinetObj.activeSelf);
    }

    [Fact]
    public void TheClosetRefusesALookWhenGoldIsShort()
    {
        Boot();
        OpenCloset();
        // Gold is cut to 50 after the closet opens, through the game's own save call rather than
        // seeded prefs.
        Data.SaveCurData("CanBuyValue", "50");

        CabinetMyLookUnit top = System.Array.Find(All<CabinetMyLookUnit>(), u => u.thisLookType == eGirlNormalLookType.Chic && u.thisLookPart == eNormalLookParts.Top);
        top.OnSelectItem();
        Frames(90);
        // Confirming anyway spends nothing, grants no Chic top and leaves a popup about gold.
        Ok();
        Assert.Equal("50", Data.GetData("CanBuyValue", "0"));
        Assert.DoesNotContain("Chic_Top", Data.GetData("GirlLookHaveData", ""));
        Assert.Contains("gold", Popup<CommonPop>().mentLabel.text.ToLower());
    }
}
