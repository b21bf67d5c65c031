/*
 * Tests of the wait room drive the booted game as a player would. Each test seeds a returning
 * guest's saved data, switches to the wait room, then presses handlers and checks labels, popups,
 * saved values and gold. EnterWaitRoom seeds in a fixed order: PlayerPrefs before boot, game data
 * once GameBase.Instance exists, then the scene change. Tap reaches handlers that have one target
 * on screen, while Press invokes a handler on one unit picked by All or UnitOf when several alike
 * are shown. Each press is followed by 90 frames so popups and scene loads settle before the
 * asserts read them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;
using static CommonDefine;
using Object = UnityEngine.Object;

/// <summary>
/// Each test gets a new instance, so the base constructor and Dispose clear the world and the save
/// folder around every test.
/// </summary>
public class WaitRoomTests : TestWorld
{
    /// <summary>
    /// A returning guest player with a name and the prologue done, booted and taken to the wait room. The package
    /// popup is hidden for the day and, unless asked for, today's special attendance and its prize count as taken,
    /// so no start popup opens.
    /// </summary>
    private static void EnterWaitRoom(bool attendedToday = true, params (string key, string value)[] saved)
    {
        // These PlayerPrefs are written before Boot so the boot sees a guest login with a name and
        // a finished prologue.
        PlayerPrefs.SetString("LoginType", "Guest");
        PlayerPrefs.SetString("GirlFirstlName", "Kim");
        PlayerPrefs.SetString("GirlLastlName", "Yuna");
        PlayerPrefs.SetString("isCompletePrologue", "True");
        Boot();
        // Data and Today both go through GameBase.Instance, so every SaveCurData below must come
        // after Boot.
        if (attendedToday)
        {
            // Marking both attendance and prize as taken today keeps the special attendance popup
            // from opening on entry.
            Data.SaveCurData("specailAttendDay", Today);
            Data.SaveCurData("specailPrizeDay", Today);
        }
        // Together with pkHideDay set to today, this keeps the package popup closed.
        Data.SaveCurData("isShowPK", "True");
        Data.SaveCurData("pkHideDay", Today);
        // The extra pairs are written after the defaults, so a test can override any of them.
        foreach (var (key, value) in saved)
        {
            // The YESTERDAY marker becomes a real date here, because the game's clock is only
            // known after boot. For example, ("DailyAttendDay", YESTERDAY) saves Now minus one
            // day.
            Data.SaveCurData(key, value == YESTERDAY ? Yesterday : value);
        }
        // The scene change is only requested here; the 90 frames below let the wait room load
        // before the active scene is checked.
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        Assert.Equal("Scene_WaitRoom", ActiveScene);
    }

    /// <summary>Stands for yesterday's date in the saved values of EnterWaitRoom (the clock is the game's, known after boot).</summary>
    private const string YESTERDAY = "(yesterday)";

    private static string Today
    {
        // This uses the same ToString form the game's date keys are compared with, so saved days
        // match the game's own.
        get { return GameBase.Instance.conditionManager.Now.ToString(); }
    }

    private static string Yesterday
    {
        // Saving this date on a daily key makes the game treat the next check as a new day.
        get { return GameBase.Instance.conditionManager.Now.AddDays(-1).ToString(); }
    }

    private static int Gold
    {
        // Gold is read from CanBuyValue and counts as 0 when the key is missing. int.Parse throws
        // if the stored text is not a number.
        get { return int.Parse(Data.GetData("CanBuyValue", "0")); }
    }

    /// <summary>Presses a handler of one given unit (one of several alike on the screen), then runs three seconds.</summary>
    private static void Press(Component unit, string handler)
    {
        // Only parameterless handlers can be pressed, since Invoke is given no arguments. A
        // missing name gives a null method and throws. Private handlers are found as well.
        unit.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(unit, null);
        Frames(90);
    }

    private static T[] All<T>() where T : Component
    {
        // Cast<T> is needed because the non-generic FindObjectsOfType returns Object[].
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    private static T UnitOf<T>(eCharacterType boy) where T : Component
    {
        // Single throws unless exactly one unit of the type has m_BoyType equal to the given boy,
        // so a missing or doubled row fails the test right here.
        return All<T>().Single(u => (eCharacterType)SceneKit.Get(u, "m_BoyType") == boy);
    }

    private static string CommonPopText
    {
        // Last() throws if no CommonPop is open, which fails any assert that expected a popup
        // message.
        get { return All<CommonPop>().Last().mentLabel.text; }
    }

    /// <summary>The bubble shows (or is typing) one of the speaker's lines in WaitRoom_MentData.</summary>
    private static void AssertSays(MentBubbleContents bubble, params string[] lines)
    {
        // The bubble's root object must be active for its line to count as shown.
        Assert.True(((GameObject)SceneKit.Get(bubble, "m_CurObjRoot")).activeSelf);
        string text = ((UILabel)SceneKit.Get(bubble, "m_MentLabel")).text;
        // A label that is still being typed passes as a prefix, e.g. "What a n" matches "What a
        // nice day.". An empty label never passes.
        Assert.True(lines.Any(line => text.Length > 0 && line.StartsWith(text)), "bubble says: " + text);
    }

    [Fact]
    public void TheWaitRoomShowsItsPlacesTheGirlsBubbleAndStartsTheNextEpisode()
    {
        EnterWaitRoom();
        WaitRoomSceneManager room = Find<WaitRoomSceneManager>();

        // Outside opens first, with the episode button and the girl speaking a line of her own.
        Assert.True(room.outSideContents.gameObject.activeSelf);
        Assert.False(room.myRoomContents.gameObject.activeSelf);
        Assert.Equal("Episode", room.outSideContents.episodeBtnTitle.text);
        // The girl's bubble is a private field of the bubble manager, read through SceneKit.
        var girlBubble = (MentBubbleContents)SceneKit.Get(Find<MentBubbleManager>(), "m_GirlBubbleContents");
        AssertSays(girlBubble, "What a nice day.", "Maybe I should invite someone.", "My room looks cozy today.");

        // The first visit of my room shows its tip once.
        Tap("WaitPlaceManager.OnChangeTapBtn:MyRoom");
        Assert.True(room.myRoomContents.gameObject.activeSelf);
        Assert.False(room.outSideContents.gameObject.activeSelf);
        // The last place visited is kept in UIdata, so switching to my room also records MyRoom
        // there.
        Assert.Equal(WaitPlaceManager.eWaitPlaceType.MyRoom, Data.UIdata.lastWaitRoomType);
        Assert.Contains("Get room items from the gotya", CommonPopText);
        // This local flag records that the tip was shown, which keeps it from opening on later
        // visits.
        Assert.Equal("true", Data.GetLocalData("MyRoomFirst", "false"));
        // The tip popup is closed first so the next tap reaches the place buttons.
        Tap("CommonPop.OnCancel");
        Tap("WaitPlaceManager.OnChangeTapBtn:OutSide");
        Assert.True(room.outSideContents.gameObject.activeSelf);

        Tap("WaitRoomSceneManager.OnStartEpisodeBtn");
        Assert.Equal("Scene_Story", ActiveScene);
        StoryResourceData story = Data.storyData.storyResourceData;
        Assert.Equal(eScriptType.Episode, story.scriptType);
        // Episode 1 loads from the EN data folder, since no episode has been played yet.
        Assert.Equal("Datas/EN/Episode/Episode_1", story.loadFilePath);
        Assert.Equal(eStoryInfoType.EpisodeStoryInfo, story.storyInfoType);
        Assert.Equal("1", story.storyInfo.StoryNum);
        // backScene set to the wait room is where the story returns when it ends.
        Assert.Equal(eScene.Scene_WaitRoom, Data.storyData.backScene);
    }

    [Fact]
    public void TheInvitedBoyComesWithHisOwnLines()
    {
        // Saving the current boy and his invitation before entry places him in the room on load.
        EnterWaitRoom(true, ("CurInviteBoy", "boy_3"), ("boy_3_isInvite", "true"));

        // Only the invited boy's unit is present, so Single also checks that no other boy appears.
        BoyObjectUnit boy = All<BoyObjectUnit>().Single();
        Assert.Equal(eCharacterType.boy_3, boy.thisCharacterType);
        var boyBubble = (MentBubbleContents)SceneKit.Get(Find<MentBubbleManager>(), "m_BoyBubbleContents");
        AssertSays(boyBubble, "This place feels calm.", "Did you sleep well?");
    }

    [Fact]
    public void TheDailyMissionPaysOnceForTheOfferwallAndStartsAgainOnANewDay()
    {
        EnterWaitRoom();
        int gold = Gold;

        Tap("OutSideContents.OnDailyMissionPopOpen");
        DailyMissionPop pop = Find<DailyMissionPop>();
        Assert.Equal("0/1", pop.missionCountLabel.text);
        Assert.True(pop.stateBtnArr[0].activeSelf);

        // The offerwall opens; its network credits 50 points for an offer done.
        Tap("DailyMissionPop.OnDoMission");
        Tap("MiriRex.GivePointForUser:50");
        // The 50-point credit counts as one offerwall mission, which fills the 1/1 goal.
        Assert.Equal("1", Data.GetData("MissionOfferWall"));
        Assert.Equal("1/1", pop.missionCountLabel.text);
        Assert.True(pop.stateBtnArr[1].activeSelf);
        Tap("CommonPop.OnOK");

        Tap("DailyMissionPop.OnRewardGold");
        // 350 more gold in all: 50 from the offerwall points plus 300 from the mission reward.
        Assert.Equal(gold + 50 + 300, Gold);
        Assert.Equal("True", Data.GetData("GetReward_OfferWall"));
        Tap("CommonPop.OnOK");
        Tap("DailyMissionPop.OnClosePopup");

        // Opened again the same day it shows the reward as taken; on the next day it starts over.
        Tap("OutSideContents.OnDailyMissionPopOpen");
        // The third state button shows a reward that has already been taken today.
        Assert.True(Find<DailyMissionPop>().stateBtnArr[2].activeSelf);
        Tap("DailyMissionPop.OnClosePopup");
        // Moving the reward day to yesterday makes the next open a new day, which resets the count
        // and the taken flag.
        Data.SaveCurData("DailyReward_OfferWall", Yesterday);
        Tap("OutSideContents.OnDailyMissionPopOpen");
        Assert.Equal("0", Data.GetData("MissionOfferWall"));
        Assert.Equal("False", Data.GetData("GetReward_OfferWall"));
        Assert.True(Find<DailyMissionPop>().stateBtnArr[0].activeSelf);
    }

    [Fact]
    public void TheSpecialAttendanceGivesTodaysPrizeTwiceWithTheVideoAndThenItsPrizePopup()
    {
        // Passing false leaves today's attendance untaken, so the popup opens on entry.
        EnterWaitRoom(false);

        // Day 1 of the table: 100 gold, paid as the popup opens on entry.
        SpecialAttendancePop pop = Find<SpecialAttendancePop>();
        Assert.NotNull(pop);
        Assert.Equal("0", Data.GetData("SpecialAttendDayCheck"));
        // The table has seven day units.
        Assert.Equal(7, All<SpecialAttendanceUnit>().Length);
        int gold = Gold;

        Tap("SpecialAttendancePop.OnShowADBtn");
        // The video pays the day's 100 gold a second time on top of what was paid on entry.
        Assert.Equal(gold + 100, Gold);
        Assert.Null(Find<SpecialAttendancePop>());
        Assert.Contains("You got the reward once more!", CommonPopText);
        Tap("CommonPop.OnOK");

        // The prize popup follows, doubled by the video.
        SpecialAttendPrizePop prize = Find<SpecialAttendPrizePop>();
        // Day 1's prize of 100 is shown as X200 because the video doubled it.
        Assert.Equal("X200", prize.prizeValueLabel.text);
        Tap("SpecialAttendPrizePop.OnOk");
        Assert.Null(Find<SpecialAttendPrizePop>());
    }

    [Fact]
    public void TheSpecialAttendanceComesOnceADayAndMovesToTheNextDaysPrize()
    {
        EnterWaitRoom(false);
        // Taking today's attendance and its prize without the video sets up the same-day check.
        Tap("SpecialAttendancePop.OnOkBtn");
        Tap("SpecialAttendPrizePop.OnOk");
        int gold = Gold;

        // Back in the room the same day: nothing opens, nothing is paid.
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        Assert.Null(Find<SpecialAttendancePop>());
        Assert.Null(Find<SpecialAttendPrizePop>());
        Assert.Equal(gold, Gold);

        // The next day: day 2 gives one gotya ticket.
        int tickets = int.Parse(Data.GetData("CanGotyaValue", "0"));
        // Setting both days to yesterday makes the next entry count as a new day. The day check
        // then moves from 0 to 1, which is day 2 of the table.
        Data.SaveCurData("specailAttendDay", Yesterday);
        Data.SaveCurData("specailPrizeDay", Yesterday);
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        Assert.NotNull(Find<SpecialAttendancePop>());
        Assert.Equal("1", Data.GetData("SpecialAttendDayCheck"));
        Assert.Equal(tickets + 1, int.Parse(Data.GetData("CanGotyaValue", "0")));
    }

    [Fact]
    public void TheDailyAttendanceOpensAfterFiveSpecialDaysOnceADayWithItsVideoBonus()
    {
        // Five special days done and last attendance yesterday meet both conditions, and 1000 gold
        // makes the sums exact: 1100 after entry and 1200 after the video.
        EnterWaitRoom(true, ("SpecialAttendDayCheck", "5"), ("DailyAttendDay", YESTERDAY), ("CanBuyValue", "1000"));

        // Opened on entry: 100 gold and a line of one of the boys.
        DailyAttendancePop pop = Find<DailyAttendancePop>();
        Assert.NotNull(pop);
        Assert.Equal(1100, Gold);
        Assert.Equal("Today: Gold x100", pop.rewardLabel.text);
        Assert.Contains(" - ", pop.boyMentLabel.text);
        Assert.Single(All<BoyObjectUnit>());

        Tap("DailyAttendancePop.OnShowAD");
        Assert.Equal(1200, Gold);
        Assert.Null(Find<DailyAttendancePop>());

        // Entering again the same day opens no popup and pays nothing more.
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        Assert.Null(Find<DailyAttendancePop>());
        Assert.Equal(1200, Gold);
    }

    [Fact]
    public void TheDailyAttendanceWaitsForFiveSpecialDays()
    {
        // With only four special days done, the daily attendance stays closed even though its day
        // has passed.
        EnterWaitRoom(true, ("SpecialAttendDayCheck", "4"), ("DailyAttendDay", YESTERDAY));
        Assert.Null(Find<DailyAttendancePop>());
    }

    [Fact]
    public void ASpecialRewardStepIsPaidOnceWhenItsMissionCountIsReached()
    {
        // The seed sets up each case: 2 videos watched, one boy look owned, no gold, and 3
        // offerwall missions with the first offerwall step already taken.
        EnterWaitRoom(true, ("MissionMovAds", "2"), ("HaveBoyLook_boy_1_CoupleLook_0", "true"), ("CanBuyValue", "0"),
            ("MissionOfferWall", "3"), ("GetSpecialRewardOfferWall", "1"));

        Tap("WaitRoomSceneManager.OnRewardBtn");
        SpecialRewardMissionUnit[] units = All<SpecialRewardMissionUnit>();
        Assert.Equal(6, units.Length);
        SpecialRewardMissionUnit videos = units.Single(u => u.name.StartsWith("1_MovAds"));
        Assert.Equal("Watch 1 videos", videos.missionTitleLabel.text);
        // "2/1" is the count against step 1's goal of one video.
        Assert.Equal("2/1", videos.missionCountLabel.text);

        // Step 1 (1 video) is paid; step 2 needs 3 videos, so a second press pays nothing.
        Press(videos, "OnGetCompleteReward");
        // Step 1 pays 100, and the saved step moves to 1, so the title now asks for step 2's goal.
        Assert.Equal(100, Gold);
        Assert.Equal("1", Data.GetData("GetSpecialRewardMovAds"));
        Assert.Equal("Watch 3 videos", videos.missionTitleLabel.text);
        Press(videos, "OnGetCompleteReward");
        Assert.Equal(100, Gold);

        // The boys' looks count the looks owned; a mission with no progress pays nothing.
        SpecialRewardMissionUnit looks = units.Single(u => u.name.StartsWith("4_BoyLook"));
        Assert.Equal("1/1", looks.missionCountLabel.text);
        Press(looks, "OnGetCompleteReward");
        // One owned look meets the goal and pays 300, from 100 to 400.
        Assert.Equal(400, Gold);
        Press(units.Single(u => u.name.StartsWith("3_Gotya")), "OnGetCompleteReward");
        Assert.Equal(400, Gold);
        // With no gotya progress the step stays at 0, so nothing is paid or saved.
        Assert.Equal("0", Data.GetData("GetSpecialRewardGotya", "0"));

        // The offerwall's last step is paid once; the finished row pays nothing more.
        SpecialRewardMissionUnit offerwall = units.Single(u => u.name.StartsWith("2_OfferWall"));
        Press(offerwall, "OnGetCompleteReward");
        // Three offerwall missions reach the last step, which pays 200, from 400 to 600. Pressing
        // again pays nothing because the row is finished.
        Assert.Equal(600, Gold);
        Press(offerwall, "OnGetCompleteReward");
        Assert.Equal(600, Gold);
    }

    [Fact]
    public void AnInvitedBoyIsChosenInTheInvitePopupWhenNoTicketIsLeft()
    {
        EnterWaitRoom(true, ("boy_2_isInvite", "true"));

        Tap("WaitRoomSceneManager.OnInviteBtn");
        Assert.NotNull(Find<InvitePop_CharacterManager>());
        // The popup lists six boys.
        Assert.Equal(6, All<InvitePopupContents>().Length);

        // A boy without an invitation can't be chosen; boy_2 can.
        Press(UnitOf<InvitePopupContents>(eCharacterType.boy_4), "OnInviteBtn");
        // boy_4 has no saved invitation, so the selection stays Undefine.
        Assert.Equal(eCharacterType.Undefine, Find<InviteBoyManager>().selectBoyByInvitePop);
        Press(UnitOf<InvitePopupContents>(eCharacterType.boy_2), "OnInviteBtn");
        Assert.Equal(eCharacterType.boy_2, Find<InviteBoyManager>().selectBoyByInvitePop);
        // Closing the popup commits the selection to CurInviteBoy and places that boy in the room.
        Tap("InvitePop_CharacterManager.OnClosePopup");

        Assert.Equal("boy_2", Data.GetData("CurInviteBoy"));
        Assert.Equal(eCharacterType.boy_2, All<BoyObjectUnit>().Single().thisCharacterType);
    }

    // The gotya button closes the popup, which commits the choice, before it leaves for the gotya.
    [Fact]
    public void TheInvitePopupsGotyaButtonCommitsTheChoiceAndOpensTheGotya()
    {
        EnterWaitRoom(true, ("boy_2_isInvite", "true"));
        Tap("WaitRoomSceneManager.OnInviteBtn");
        Press(UnitOf<InvitePopupContents>(eCharacterType.boy_2), "OnInviteBtn");
        Tap("InvitePop_CharacterManager.OnGoToGotyaPage");
        Assert.Equal("boy_2", Data.GetData("CurInviteBoy"));
        Assert.Equal("Scene_Gotya", ActiveScene);
    }

    [Fact]
    public void AnInviteTicketOpensItsPopupOnEntryAndIsSpentOnTheChosenBoy()
    {
        // One saved ticket makes the ticket popup open on entry.
        EnterWaitRoom(true, ("boyTicketCount", "1"));
        Assert.NotNull(Find<InviteTicketPop_CharacterManager>());

        // Confirming before choosing only warns; the ticket stays.
        Tap("InviteTicketPop_CharacterManager.OnUseInviteTiketOK");
        Assert.Contains("He is coming to your room!", CommonPopText);
        // The ticket count is unchanged because no boy was chosen.
        Assert.Equal("1", Data.GetData("boyTicketCount"));
        Tap("CommonPop.OnOK");

        Press(UnitOf<InviteTicketPopupContents>(eCharacterType.boy_5), "OnSelect");
        Tap("InviteTicketPop_CharacterManager.OnUseInviteTiketOK");
        // Using the ticket spends it, invites boy_5, makes him the current boy and closes the
        // popup.
        Assert.Equal("0", Data.GetData("boyTicketCount"));
        Assert.Equal("true", Data.GetData("boy_5_isInvite"));
        Assert.Equal("boy_5", Data.GetData("CurInviteBoy"));
        Assert.Null(Find<InviteTicketPop_CharacterManager>());
    }

    [Fact]
    public void TheLikePointsShowEachBoyAndASelectionHintIsBoughtWithGold()
    {
        // 500 gold leaves 200 after the hint's price of 300 shown on boy_1's unit.
        EnterWaitRoom(true, ("Boy_Attractive_Value_boy_1", "30"), ("CanBuyValue", "500"));

        Tap("WaitRoomSceneManager.OnAttractionBtn");
        LikePointCheckUnit[] boys = All<LikePointCheckUnit>();
        Assert.Equal(6, boys.Length);
        // boy_1: (30 his + 20 her looks) / 100.
        Assert.Contains(boys, b => b.attractiveValue.text == "50" && b.characterName.text == "Alex Carter");

        Tap("LikePointCheckPopup.OnBuyHintPopBtn");
        BuyHintUnit hint = UnitOf<BuyHintUnit>(eCharacterType.boy_1);
        Assert.Equal("300", hint.haveStateLabel.text);
        Press(hint, "OnBuyHintBtn");
        // The OK confirms the purchase; the gold only drops after this.
        Tap("CommonPop.OnOK");
        Assert.Equal(200, Gold);
        Assert.Equal("true", Data.GetData("BuySelectionHint_boy_1"));
        // The unit's label switches from the price to Owned once the hint flag is saved.
        Assert.Equal("Owned", hint.haveStateLabel.text);
    }

    [Fact]
    public void AHintIsRefusedWithTheChargeAlertWhenTheGoldIsShort()
    {
        EnterWaitRoom(true, ("CanBuyValue", "100"));

        Tap("WaitRoomSceneManager.OnOpenBuyHintPop");
        BuyHintUnit hint = UnitOf<BuyHintUnit>(eCharacterType.boy_2);
        Press(hint, "OnBuyHintBtn");
        // With 100 gold the OK pays nothing, the flag stays at its default of false, and the
        // charge alert opens instead.
        Tap("CommonPop.OnOK");
        Assert.Equal(100, Gold);
        Assert.Equal("false", Data.GetData("BuySelectionHint_boy_2", "false"));
        Assert.Contains("Not enough gold. Go to the shop?", CommonPopText);
    }
}
