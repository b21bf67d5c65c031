/*
 * Drives the gotya, album, record, mini story and my room scenes end to end and checks what each
 * action leaves in the save. Each test seeds saved values in PlayerPrefs before Boot, and after
 * Boot changes them through Data.SaveCurData. It then opens a scene with Open and presses UI
 * handlers named as "Class.Method" strings through Tap. Finally it reads the results back with
 * Data.GetData or from the live scene objects. Gotya tests call Rates after every Open, because
 * the draw weights are reset whenever the scene loads again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;
using static CommonDefine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RoomsTests : TestWorld
{
    /// <summary>
    /// Opens the scene through the game's scene manager and runs 60 frames so it has loaded before
    /// Find or Tap use it. The scene's name must then equal the enum name. Tests also call this on
    /// the scene that is already open, to reload it after saved values were changed by hand.
    /// </summary>
    private static void Open(eScene scene)
    {
        GameBase.Instance.sceneManager.OnChangeScene(scene);
        Frames(60);
        Assert.Equal(scene.ToString(), ActiveScene);
    }

    /// <summary>Gives the gotya categories these draw weights, as the scene's inspector would.</summary>
    private static void Rates(int albumKey, int decoItem, int invite, int cloth, int interior)
    {
        // Each item reads its weight from this array at the position of its own eGotyaItemType
        // value, so the arguments must follow that enum's order. A weight of 0 keeps that type out
        // of the draw, as TheDrawPicksByTheRates shows.
        int[] rates = { albumKey, decoItem, invite, cloth, interior };
        foreach (GotyaItemController item in Find<GotyaResultController>().gotyaItemArr)
        {
            // The rate info is a private field of each item, so it is read by name; the weight is
            // stored as a string.
            GotyaRateInfo info = (GotyaRateInfo)SceneKit.Get(item, "gotyaRateInfo");
            info.gotyaRate = rates[(int)info.gotyaItemType].ToString();
        }
    }

    /// <summary>The egg animation's end, then the result's OK button.</summary>
    private static void CloseResult()
    {
        Tap("TurtlActionController.EndResultAction");
        Tap("GotyaResultController.OnOkBtn");
    }

    /// <summary>The text of the common popup opened last.</summary>
    private static string PopText
    {
        // Last throws when no CommonPop exists, so a test using this fails at once if no popup
        // opened.
        get { return Object.FindObjectsOfType<CommonPop>().Last().mentLabel.text; }
    }

    private static int Count(string key)
    {
        // Empty pieces are dropped, so an unset key counts 0, "3" counts 1 and "0,1,2" counts 3; a
        // trailing comma adds nothing.
        return Data.GetData(key, string.Empty).Split(',').Count(s => s.Length > 0);
    }

    [Fact]
    public void OneTicketDrawsOneAlbumKey()
    {
        // Three tickets with only album keys drawable: one draw leaves 2 tickets, 1 key and a
        // gotya mission count of 1.
        PlayerPrefs.SetString("CanGotyaValue", "3");
        Boot();
        Open(eScene.Scene_Gotya);
        Rates(1, 0, 0, 0, 0);
        Tap("GotyaSceneManager.OnGotyaOnceBtn");
        CloseResult();
        Assert.Equal("2", Data.GetData("CanGotyaValue", "0"));
        Assert.Equal("1", Data.GetData("CanOpenKeyValue", "0"));
        Assert.Equal("1", Data.GetData("MissionGotya", "0"));
    }

    // Without a ticket the alert leads to the ticket shop; each popup opened from a popup opens on top of it.
    [Fact]
    public void WithoutATicketTheAlertLeadsToTheTicketShop()
    {
        // No tickets and 1000 gold: the alert's OK, the ticket unit's charge and its confirmation
        // buy one ticket for 100 gold, leaving 900.
        PlayerPrefs.SetString("CanBuyValue", "1000");
        Boot();
        Open(eScene.Scene_Gotya);
        Tap("GotyaSceneManager.OnGotyaOnceBtn");
        Tap("CommonPop.OnOK");
        Tap("ChargeGotyaUnit.OnCharge");
        Tap("CommonPop.OnOK");
        Assert.Equal("1", Data.GetData("CanGotyaValue", "0"));
        Assert.Equal("900", Data.GetData("CanBuyValue", "0"));
    }

    [Fact]
    public void FiveTicketsDrawSixDecoItems()
    {
        // The multiple draw takes five tickets, leaving 0, and with only deco items drawable it
        // adds six entries to the owned list.
        PlayerPrefs.SetString("CanGotyaValue", "5");
        Boot();
        Open(eScene.Scene_Gotya);
        Rates(0, 1, 0, 0, 0);
        Tap("GotyaSceneManager.OnGotyaMultipleBtn");
        CloseResult();
        Assert.Equal("0", Data.GetData("CanGotyaValue", "0"));
        Assert.Equal(6, Count("DecoItemHaveList"));
    }

    [Theory]
    [InlineData(eGotyaItemType.DecoInterior, "InteriorHaveItemList")]
    [InlineData(eGotyaItemType.InviteTicket, "boy_1_isInvite,boy_2_isInvite,boy_3_isInvite,boy_4_isInvite,boy_5_isInvite,boy_6_isInvite")]
    [InlineData(eGotyaItemType.SpecialCloth, "GirlHaveSpecialLookIndexList,BoyHaveSpecialLookIndexList")]
    public void EachItemTypeLandsInTheSave(eGotyaItemType type, string keys)
    {
        PlayerPrefs.SetString("CanGotyaValue", "1");
        Boot();
        Open(eScene.Scene_Gotya);
        // Only the theory's item type gets weight 1, so a single draw must give exactly that type.
        int[] rates = new int[5];
        rates[(int)type] = 1;
        Rates(rates[0], rates[1], rates[2], rates[3], rates[4]);
        Tap("GotyaSceneManager.OnGotyaOnceBtn");
        CloseResult();
        Assert.Equal("0", Data.GetData("CanGotyaValue", "0"));
        // The values of every listed key are joined and split again, and entries that are empty or
        // "false" are dropped. For invite tickets, one boy's flag turns true while the other five
        // stay unset or "false", which counts 1.
        string saved = string.Join(",", keys.Split(',').Select(k => Data.GetData(k, string.Empty)));
        Assert.Equal(1, saved.Split(',').Count(v => v.Length > 0 && v != "false"));
    }

    [Fact]
    public void TheDailyBonusDrawIsFreeThenWaitsForItsTimer()
    {
        Boot();
        Open(eScene.Scene_Gotya);
        Rates(1, 0, 0, 0, 0);
        // The bonus draw uses no ticket: tickets stay 0 while the key and the daily bonus count
        // both become 1.
        Tap("GotyaDailyBonusController.OnBonusGotya");
        CloseResult();
        Assert.Equal("0", Data.GetData("CanGotyaValue", "0"));
        Assert.Equal("1", Data.GetData("CanOpenKeyValue", "0"));
        Assert.Equal("1", Data.GetData("DailyBonusGotya", "0"));

        // The second free draw waits for the timer (30 minutes), which the label counts down.
        Tap("GotyaDailyBonusController.OnBonusGotya");
        // The refused second draw leaves the count at 1. The label reads 30 minutes with seconds
        // from 00 to 59, and the second button state object is shown.
        Assert.Equal("1", Data.GetData("DailyBonusGotya", "0"));
        GotyaDailyBonusController bonus = Find<GotyaDailyBonusController>();
        Assert.Matches("^30:[0-5][0-9]$", bonus.bonusValueInfoLabel.text);
        Assert.True(bonus.btnStateObjArr[1].activeSelf);

        // Back in the scene more than an hour later, it is free again.
        Data.SaveCurData("BonusGotyaTimer", GameBase.Instance.conditionManager.Now.AddMinutes(-70).ToString("F"));
        Open(eScene.Scene_Gotya);
        Rates(1, 0, 0, 0, 0);
        Tap("GotyaDailyBonusController.OnBonusGotya");
        CloseResult();
        // A second free draw raises both the daily count and the key count to 2.
        Assert.Equal("2", Data.GetData("DailyBonusGotya", "0"));
        Assert.Equal("2", Data.GetData("CanOpenKeyValue", "0"));
    }

    [Fact]
    public void DrawsAreRefusedWithoutEnoughTickets()
    {
        // Four tickets are one short of the five the multiple draw needs, so the tickets, the
        // owned list and the popup text show the refusal.
        PlayerPrefs.SetString("CanGotyaValue", "4");
        Boot();
        Open(eScene.Scene_Gotya);
        Tap("GotyaSceneManager.OnGotyaMultipleBtn");
        Assert.Equal("4", Data.GetData("CanGotyaValue", "0"));
        Assert.Equal(0, Count("DecoItemHaveList"));
        Assert.Contains(Localization.Get("GOTYA_TICKET_ALERT"), PopText);
    }

    [Fact]
    public void NothingIsChargedWhenEveryDrawableItemIsOwned()
    {
        PlayerPrefs.SetString("CanGotyaValue", "1");
        // Sets the invite flag of the first six eCharacterType values, so invite tickets, the only
        // drawable type below, have nothing left to give. The ticket is then kept and the have-all
        // alert opens.
        for (int i = 0; i < 6; i++)
        {
            PlayerPrefs.SetString((eCharacterType)i + "_isInvite", "true");
        }
        Boot();
        Open(eScene.Scene_Gotya);
        Rates(0, 0, 1, 0, 0);
        Tap("GotyaSceneManager.OnGotyaOnceBtn");
        Assert.Equal("1", Data.GetData("CanGotyaValue", "0"));
        Assert.Contains(Localization.Get("GOTYA_HAVE_ALL_ITEM_ALERT"), PopText);
    }

    [Fact]
    public void TheDrawPicksByTheRates()
    {
        Boot();
        Open(eScene.Scene_Gotya);
        // Weights 3 and 1 put about 300 of 400 picks on album keys. The seeded generator makes the
        // run repeat, and the range 260 to 340 allows 40 either way. The second assert shows that
        // zero-weight types are never picked.
        Rates(3, 1, 0, 0, 0);
        Random.InitState(7);
        GotyaResultController result = Find<GotyaResultController>();
        var picks = Enumerable.Range(0, 400).Select(i => result.GetEnableGotya()).ToList();
        Assert.InRange(picks.Count(t => t == eGotyaItemType.AlbumKey), 260, 340);
        Assert.Equal(400, picks.Count(t => t == eGotyaItemType.AlbumKey || t == eGotyaItemType.DecoItem));
    }

    private static T Unit<T>(System.Func<T, bool> match) where T : Object
    {
        // Returns the first live object of the type that matches; First throws when none does,
        // which fails the test.
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().First(match);
    }

    /// <summary>Opens the first chapter of the nineteen album, as the album select popup does.</summary>
    private static void OpenAlbumChapter()
    {
        Boot();
        // The album type is set before Open so the album scene loads for the nineteen album.
        Data.UIdata.curAlbumType = eAlbumType.Album_Nineteen;
        Open(eScene.Scene_Album);
        Tap("AlbumChapterUnit.OnGoStoryPage");
    }

    [Fact]
    public void AnAlbumKeyOpensABoysChapterStory()
    {
        // One key is owned. The story unit is chosen by its name label, and OK confirms spending
        // the key.
        PlayerPrefs.SetString("CanOpenKeyValue", "1");
        OpenAlbumChapter();
        Unit<AlbumStoryUnits>(u => u.nameLabel.text == Localization.Get("BOY_NAME_2")).OnGoStoryBtn();
        Tap("CommonPop.OnOK");
        Assert.Equal("0", Data.GetData("CanOpenKeyValue", "0"));
        // Spending the key sets this chapter's purchase flag for boy_3. The story scene then opens
        // with that episode's file, script type and story key, and returns to the album.
        Assert.Equal("true", Data.GetData("ISBuyAlbumStory_Album_Nineteen_1_boy_3", "false"));
        Assert.Equal("Scene_Story", ActiveScene);
        StoryResourceData story = Data.storyData.storyResourceData;
        Assert.Equal("Datas/EN/AlbumEpisode/Album_Nineteen_1_boy_3", story.loadFilePath);
        Assert.Equal(eScriptType.Album_Nineteen, story.scriptType);
        Assert.Equal("boy_3", story.storyInfo.StoryKey);
        Assert.Equal(eScene.Scene_Album, Data.storyData.backScene);
    }

    [Fact]
    public void AStoryWithoutAKeyStaysLocked()
    {
        OpenAlbumChapter();
        Unit<AlbumStoryUnits>(u => u.nameLabel.text == Localization.Get("BOY_NAME_2")).OnGoStoryBtn();
        // The frames give the key alert time to open. Without a key, the purchase flag stays false
        // and the album scene stays open.
        Frames(90);
        Assert.Contains(Localization.Get("KEY_ALERT"), PopText);
        Assert.Equal("false", Data.GetData("ISBuyAlbumStory_Album_Nineteen_1_boy_3", "false"));
        Assert.Equal("Scene_Album", ActiveScene);
    }

    [Fact]
    public void TheFullIllustrationOpensOnceEveryStoryIsBoughtAndItsShareIsPaidOnce()
    {
        // Marks the chapter's stories bought for eCharacterType values 1 to 5, which is what the
        // full illustration button needs here.
        for (int i = 1; i < 6; i++)
        {
            PlayerPrefs.SetString("ISBuyAlbumStory_Album_Nineteen_1_" + (eCharacterType)i, "true");
        }
        OpenAlbumChapter();
        Tap("AlbumStoryController.OnShowFullIllust");
        FullIllustController illust = Find<FullIllustController>();
        Assert.NotNull(illust);
        Assert.True(illust.twitterBtn.activeSelf);
        int gold = int.Parse(Data.GetData("CanBuyValue", "0"));

        // The first share adds 100 gold. It records the share under a key compared without case,
        // and then hides the button so it cannot pay twice.
        Tap("FullIllustController.OnShareTwitter");
        Assert.Equal((gold + 100).ToString(), Data.GetData("CanBuyValue", "0"));
        Assert.Equal("True", Data.GetData("AlbumTW_0_1", "false"), true);
        Assert.False(illust.twitterBtn.activeSelf);
        Tap("CommonPop.OnOK");
        Tap("FullIllustController.OnBack");
        // Back hides the illustration object instead of destroying it, so the reference taken
        // earlier still answers.
        Assert.False(illust.gameObject.activeSelf);
    }

    [Fact]
    public void TheRecordShowsTheMinicutsAndIllustrationsThatWereSeen()
    {
        // The saved minicut value and one illustration flag make three minicut units, of which
        // exactly one shows its sprite. Assert.Single returns that one unit.
        PlayerPrefs.SetString("RecordMinicutArr", "2");
        PlayerPrefs.SetString("OpenIllust_NormalDate_1_boy_1", "True");
        Boot();
        Open(eScene.Scene_Record);
        RecordEpiMinicutUnit[] minicuts = Object.FindObjectsOfType<RecordEpiMinicutUnit>();
        Assert.Equal(3, minicuts.Length);
        RecordEpiMinicutUnit seen = Assert.Single(minicuts, m => m.minicutSprite.gameObject.activeSelf);
        RecordShowIllustObj viewer = Find<RecordShowIllustObj>();
        // The seen minicut opens the shared viewer, and closing it hides the viewer's root again.
        seen.OnMinicutBtn();
        Assert.True(viewer.illustRoot.activeSelf);
        Tap("RecordShowIllustObj.OnCloseIllust");
        Assert.False(viewer.illustRoot.activeSelf);

        RecordDateBoyAlbumUnit[] illusts = Object.FindObjectsOfType<RecordDateBoyAlbumUnit>();
        // The unit whose second illustration object is shown is the seen one, of the first normal
        // date.
        RecordDateBoyAlbumUnit date = Assert.Single(illusts, u => u.illustArr[1].gameObject.activeSelf);
        Assert.Equal(eScriptType.NormalDate_1, date.illustType);
        date.OnSelectIllust();
        Assert.True(viewer.illustRoot.activeSelf);
        // Opening a date illustration also shows the viewer's tip group.
        Assert.True(viewer.illustTipGroup.activeSelf);
    }

    [Fact]
    public void TheRecordReplaysTheEndingsOnlyOnceTheyAreComplete()
    {
        Boot();
        Open(eScene.Scene_Record);
        // While the ending is incomplete, only an alert opens and the record scene stays.
        Tap("RecordSceneManager.OnShowNormalEnding");
        Assert.Contains(Localization.Get("NORMAL_ENDING_ALERT"), PopText);
        Assert.Equal("Scene_Record", ActiveScene);
        Tap("CommonPop.OnOK");

        // With the ending marked complete, the same button loads the normal ending story with the
        // force flag set and the record as its back scene.
        Data.storyData.isCompleteEnding = true;
        Tap("RecordSceneManager.OnShowNormalEnding");
        Assert.Equal("Scene_Story", ActiveScene);
        Assert.Equal("Datas/EN/ConnectingStoryData/EndingData/NormalEnding", Data.storyData.storyResourceData.loadFilePath);
        Assert.True(Data.storyData.isShowEndingStoryForce);
        Assert.Equal(eScene.Scene_Record, Data.storyData.backScene);
    }

    [Fact]
    public void TheRecordReplaysABoysHappyEnding()
    {
        Boot();
        // The selected boy is set before Open, and the happy ending's file path ends with that
        // boy's key.
        Data.UIdata.selectRecordTapBoy = eCharacterType.boy_2;
        Open(eScene.Scene_Record);
        Tap("RecordDateManager.OnShowHappyEndingBtn");
        Assert.Equal("Scene_Story", ActiveScene);
        Assert.Equal("Datas/EN/ConnectingStoryData/EndingData/HappyEnding_boy_2", Data.storyData.storyResourceData.loadFilePath);
        Assert.True(Data.storyData.isShowEndingStoryForce);
    }

    [Fact]
    public void TheRecordReplaysThePrologue()
    {
        // The prologue replay needs the saved completion flag, which is set before Boot reads it.
        PlayerPrefs.SetString("isCompletePrologue", "True");
        Boot();
        Open(eScene.Scene_Record);
        Tap("RecordSceneManager.ShowPrologue");
        Assert.Equal("Scene_Story", ActiveScene);
        Assert.Equal(eScriptType.Prologue, Data.storyData.storyResourceData.scriptType);
    }

    [Fact]
    public void AMiniStoryOpenedByAttendanceIsReadPageByPage()
    {
        // Story 1 is read and story 2 is open: the my room's mini story button shows the new mark.
        EnterMyRoom(("SpecialAttendDayCheck", "1"), ("IsOpenMiniStory_boy_1", "true"));
        // The popup that opens on the my room tab is cancelled before the contents buttons are
        // tapped.
        Tap("WaitPlaceManager.OnChangeTapBtn:MyRoom");
        Assert.True(Find<MyRoomNewMiniStoryChecker>().newMark.activeSelf);
        Tap("CommonPop.OnCancel");
        Tap("MyRoomContents.OnMiniStory");
        MiniStoryBtnUnit[] stories = Object.FindObjectsOfType<MiniStoryBtnUnit>();
        // Of the seven story buttons, the two opened ones show their first sprite: story 1 from
        // the save and story 2 from the attendance value.
        Assert.Equal(7, stories.Length);
        Assert.Equal(2, stories.Count(u => u.spriteArr[0].gameObject.activeSelf));

        // The tap argument is the story number, taken by the second button; opening the story
        // saves its open flag.
        Tap("MiniStoryBtnUnit[1].OnSelectStoryBtn:2");
        Assert.Equal("true", Data.GetData("IsOpenMiniStory_boy_2", "false"));
        MiniStoryNarrationUnit narration = Find<MiniStoryNarrationUnit>();
        Assert.Equal("Day 2 Memories", narration.titleLabel.text);
        Assert.Equal("It was the morning after day 2.", narration.scriptLabel.text);

        Tap("MiniStoryPageController.OnNextBtn");
        // The speaker of the second page is the unit at position 0. Its sprite and bubble text
        // belong to boy_2, and the narration label is cleared while a speaker talks.
        MiniStoryScriptUnit speaker = Object.FindObjectsOfType<MiniStoryScriptUnit>().First(u => u.curTransIndex == 0);
        Assert.Equal("SD_boy_2", speaker.characterSprite.spriteName);
        Assert.StartsWith("Good morning, ", speaker.speechBubbleLabel.text);
        Assert.Equal(string.Empty, narration.scriptLabel.text);

        // Past the last page the story closes and the list is back.
        Tap("MiniStoryPageController.OnNextBtn");
        // Two more pages run past the last one, so the page group closes and the list group is
        // shown.
        Tap("MiniStoryPageController.OnNextBtn");
        MiniStorySceneManager scene = Find<MiniStorySceneManager>();
        Assert.False(scene.pageGroupArr[1].gameObject.activeSelf);
        Assert.True(scene.pageGroupArr[0].gameObject.activeSelf);

        // Back in the my room, every open story is read: the mark is gone.
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        // The album alert is closed before the my room tab is tapped again.
        Tap("NextAlbumOpenAlertPop.OnClosePopup");
        Tap("WaitPlaceManager.OnChangeTapBtn:MyRoom");
        Assert.False(Find<MyRoomNewMiniStoryChecker>().newMark.activeSelf);
    }

    // The back key from a story shows the list again; from the list it leaves for the wait room.
    [Fact]
    public void TheBackKeyGoesFromAMiniStoryToTheListAndOut()
    {
        EnterMyRoom(("SpecialAttendDayCheck", "1"));
        Tap("WaitPlaceManager.OnChangeTapBtn:MyRoom");
        Tap("CommonPop.OnCancel");
        Tap("MyRoomContents.OnMiniStory");
        Tap("MiniStoryBtnUnit[0].OnSelectStoryBtn:1");
        // The first back key closes the story and shows the list group; the second leaves for the
        // wait room.
        Tap("RBackManager.GoBackPage");
        Assert.True(Find<MiniStorySceneManager>().pageGroupArr[0].gameObject.activeSelf);
        Tap("RBackManager.GoBackPage");
        Assert.Equal("Scene_WaitRoom", ActiveScene);
    }

    [Fact]
    public void ALockedMiniStoryDoesNotOpen()
    {
        // With attendance 0, the second story is locked: its open flag stays false and the page
        // controller stays hidden.
        PlayerPrefs.SetString("SpecialAttendDayCheck", "0");
        Boot();
        Open(eScene.Scene_MiniStory);
        Tap("MiniStoryBtnUnit[1].OnSelectStoryBtn:2");
        Assert.Equal("false", Data.GetData("IsOpenMiniStory_boy_2", "false"));
        Assert.False(Find<MiniStorySceneManager>().miniStoryPageCtrl.gameObject.activeSelf);
    }

    /// <summary>A returning player with today's attendance taken and the package popup hidden for the day, in the wait room.</summary>
    private static void EnterMyRoom(params (string key, string value)[] saved)
    {
        // Guest login, a name and a completed prologue let Boot go on to the wait room. The extra
        // pairs are written after these, so they can override them.
        PlayerPrefs.SetString("LoginType", "Guest");
        PlayerPrefs.SetString("GirlFirstlName", "Kim");
        PlayerPrefs.SetString("GirlLastlName", "Yuna");
        PlayerPrefs.SetString("isCompletePrologue", "True");
        foreach (var (key, value) in saved)
        {
            PlayerPrefs.SetString(key, value);
        }
        Boot();
        // Today's popups are marked as seen after Boot and before the scene change, so none opens
        // on entry.
        HadTodaysWaitRoomPopups();
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        Assert.Equal("Scene_WaitRoom", ActiveScene);
    }

    [Fact]
    public void OwnedItemsAndInteriorsArePlacedInMyRoom()
    {
        EnterMyRoom(("DecoItemHaveList", "3"), ("InteriorHaveItemList", "0_0,0_1,0_2,0_3,0_4,2_1"));
        Tap("NextAlbumOpenAlertPop.OnClosePopup");
        Tap("WaitPlaceManager.OnChangeTapBtn:MyRoom");
        Tap("CommonPop.OnCancel");
        Tap("MyRoomContents.OnDecoItem");
        // The mirror is owned, so selecting it saves its number 3 as the room's selected item and
        // shows its object in the room.
        Unit<MyRoomDecoItemListUnit>(u => u.itemNameLabel.text == Localization.Get("ITEM_Mirror")).OnSelectItem();
        Frames(30);
        Assert.Equal("3", Data.GetData("MyRoomSelectItem", string.Empty));
        Assert.True(Find<MyRoomDecoItem>().itemArr[(int)MyRoomDecoManager.eItemType.Mirror].activeSelf);

        // An item not owned yet sends the player to the gotya instead.
        Unit<MyRoomDecoItemListUnit>(u => u.itemNameLabel.text == Localization.Get("ITEM_Slipper")).OnSelectItem();
        Frames(30);
        Assert.Contains(Localization.Get("GOTYA_DECO_ALERT"), PopText);
        Assert.Equal("3", Data.GetData("MyRoomSelectItem", string.Empty));
        Tap("CommonPop.OnCancel");

        // Switches the deco list to the interior tab.
        Find<MyRoomDecoTapController>().OnTapBtn(MyRoomDecoTapController.eTapType.interior);
        Frames(30);
        string natureWall = Localization.Get("DESIGN_Nature") + " " + Localization.Get("INTERIOR_Wall");
        Unit<MyRoomDecoInteriorListUnit>(u => u.itemNameLabel.text == natureWall).OnSelectInteriorItem();
        Frames(30);
        // Choosing the nature wall changes the second of the five saved interior slots to 2, and
        // the second interior sprite shows the wall.
        Assert.Equal("0,2,0,0,0", Data.GetData("MyroomDecoInterior", string.Empty));
        Assert.Equal("Furniture_Nature_Wall", Find<MyRoomDecoInterior>().interiorSpriteArr[1].spriteName);
    }

    [Fact]
    public void TheDecoScoreOpensTheNextAlbumChapters()
    {
        // Items 0 to 19 and the five base interiors make a deco score of 300.
        string allItems = string.Join(",", Enumerable.Range(0, 20));
        EnterMyRoom(("DecoItemHaveList", allItems), ("InteriorHaveItemList", "0_0,0_1,0_2,0_3,0_4"));
        DecoSlider slider = Find<DecoSlider>();
        Assert.Equal(300, slider.GetCurDecoPoint());

        // 300 of 700 (43%) passes the 0% and 30% chapters: each is announced with an album key.
        Assert.Equal("2", Data.GetData("NextAlbumOpenIndex", "0"));
        // One key is counted while the first chapter's alert is open and the second once it
        // closes, so each chapter gives its key in turn.
        Assert.Equal("1", Data.GetData("CanOpenKeyValue", "0"));
        Tap("NextAlbumOpenAlertPop.OnClosePopup");
        Assert.Equal("2", Data.GetData("CanOpenKeyValue", "0"));
        Tap("NextAlbumOpenAlertPop.OnGoAlbumPageBtn");
        Assert.Equal("Scene_Album", ActiveScene);
        AlbumChapterUnit[] chapters = Object.FindObjectsOfType<AlbumChapterUnit>();
        // The album lists two chapters, both shown without their lock.
        Assert.Equal(2, chapters.Length);
        Assert.All(chapters, c => Assert.False(c.lockObj.activeSelf));
    }

    [Fact]
    public void AVideoRedrawTakesBackTheShownResult()
    {
        PlayerPrefs.SetString("CanGotyaValue", "1");
        Boot();
        Open(eScene.Scene_Gotya);
        Rates(1, 0, 0, 0, 0);
        Tap("GotyaSceneManager.OnGotyaOnceBtn");
        // The reward is saved when the egg animation ends, before OK: the key is already counted
        // here.
        Tap("TurtlActionController.EndResultAction");
        Assert.Equal("1", Data.GetData("CanOpenKeyValue", "0"));

        // The redraw gives a deco item in place of the key, for free.
        Rates(0, 1, 0, 0, 0);
        // The video redraw with deco-only weights removes the shown key and adds one deco item,
        // and the ticket count stays 0.
        Tap("GotyaResultController.OnShowADBtn");
        CloseResult();
        Assert.Equal("0", Data.GetData("CanOpenKeyValue", "0"));
        Assert.Equal(1, Count("DecoItemHaveList"));
        Assert.Equal("0", Data.GetData("CanGotyaValue", "0"));
    }

    [Fact]
    public void TheAlbumPromptAfterAStoryLeadsToTheAlbum()
    {
        EnterMyRoom();
        // Set after entering, the prompt index is read when the my room tab opens. It is then
        // reset to -1, so the prompt does not show again.
        Data.UIdata.albumInduceIndex = 1;
        Tap("WaitPlaceManager.OnChangeTapBtn:OutSide");
        Tap("WaitPlaceManager.OnChangeTapBtn:MyRoom");
        Assert.Equal(Localization.Get("ALBUM_INDUCE_MENT_1"), Find<AlbumInducePop>().induceInfoLabel.text);
        Assert.Equal(-1, Data.UIdata.albumInduceIndex);
        Tap("AlbumInducePop.OnGoAlbum");
        // The prompt leads to the album select popup, and its twenty button opens that album.
        Tap("MemoryAlbumSelectPop.OnTwentyBtn");
        Assert.Equal("Scene_Album", ActiveScene);
        Assert.Equal(eAlbumType.Album_Twenty, Data.UIdata.curAlbumType);

        // Its chapters want more decoration: "go decorate" passes the gotya, and the my room opens with the deco cabinet.
        Tap("CommonPop.OnCancel");
        Tap("NextAlbumOpenAlertPop.OnClosePopup");
        // The chapter wants more decoration, and its OK goes to the gotya. Returning to the wait
        // room from there opens the my room with the deco cabinet shown.
        Tap("AlbumChapterUnit.OnGoStoryPage");
        Tap("CommonPop.OnOK");
        Assert.Equal("Scene_Gotya", ActiveScene);
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        Assert.Equal("Scene_WaitRoom", ActiveScene);
        Assert.True(Find<MyRoomDecoCabinetManager>().cabinetObj.activeSelf);
    }

    [Fact]
    public void ThreeFreeDrawsADayThenTheNextDayStartsOver()
    {
        Boot();
        DateTime now = GameBase.Instance.conditionManager.Now;
        // Three free draws are saved for today, with the last one 40 minutes ago, past the
        // 30-minute wait. This leaves only the daily limit to refuse the next draw, so the label
        // shows the end alert and the tap gives nothing.
        Data.SaveCurData("DailyBonusGotya", "3");
        Data.SaveCurData("BonusGotyaTimer", now.AddMinutes(-40).ToString("F"));
        Data.SaveCurData("gotyaBonus", now.Date.ToString());
        Open(eScene.Scene_Gotya);
        Rates(1, 0, 0, 0, 0);
        GotyaDailyBonusController bonus = Find<GotyaDailyBonusController>();
        Assert.Equal(Localization.Get("GOTYA_BONUS_END_ALERT"), bonus.bonusValueInfoLabel.text);
        Tap("GotyaDailyBonusController.OnBonusGotya");
        Assert.Equal("0", Data.GetData("CanOpenKeyValue", "0"));

        // Saving yesterday as the bonus date makes the reopened scene start a new day: the draw is
        // free again and the count restarts at 1.
        Data.SaveCurData("gotyaBonus", now.Date.AddDays(-1).ToString());
        Open(eScene.Scene_Gotya);
        Rates(1, 0, 0, 0, 0);
        Tap("GotyaDailyBonusController.OnBonusGotya");
        CloseResult();
        Assert.Equal("1", Data.GetData("DailyBonusGotya", "0"));
        Assert.Equal("1", Data.GetData("CanOpenKeyValue", "0"));
    }
}
