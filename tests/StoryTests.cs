/*
 * Plays story content in the story scene, namely the prologue, episodes with choices and
 * competitions, the endings and the review ending, and checks the lines shown, the saved progress
 * keys and the rewards. The helpers save the heroine's name, load an episode's info from the
 * English data and enter the story scene with the wait room set as the scene to return to. The
 * tests then tap through pages and choices. Line reads the shown script text, and CloseEndObjects
 * steps through the end popups in turn and returns their type names so a test can check their
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using static CommonDefine;

public class StoryTests : TestWorld
{
    /// <summary>Boots to the intro with the heroine named, as the naming layer leaves the save.</summary>
    private static void BootNamed()
    {
        BootToIntro();
        // The names are saved after boot, and story lines that greet the heroine are built from
        // them.
        Data.SaveCurData("GirlFirstlName", "Kim");
        Data.SaveCurData("GirlLastlName", "Yuna");
    }

    /// <summary>What WaitRoomSceneManager.OnStartEpisodeBtn does for the saved episode, then the cover is tapped away.</summary>
    private static void StartEpisode()
    {
        // The saved episode number is a string and is used as an index into the episode info list,
        // so SetCurEpisodeNum(1) picks the entry at index 1; its StoryNum names the script file.
        int num = int.Parse(Data.storyData.GetCurEpisodeNum());
        StoryInfo info = XmlParser.Read<StoryInfo>("Datas/EN/EpisodeStoryInfo")[num];
        StartStory(eScriptType.Episode, "Datas/EN/Episode/Episode_" + info.StoryNum, eStoryInfoType.EpisodeStoryInfo, info);
    }

    private static void StartStory(eScriptType type, string path, eStoryInfoType infoType, StoryInfo info)
    {
        Data.storyData.SetStoryResourceData(type, path, infoType, info);
        // No boy is set for the story, and the back scene makes the end of the story return to the
        // wait room.
        Data.storyData.SetStoryBoy(eCharacterType.Undefine);
        Data.storyData.backScene = eScene.Scene_WaitRoom;
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_Story, true);
        Frames(90);
        Assert.Equal("Scene_Story", ActiveScene);
        // The cover is closed so that the first script line is shown.
        Tap("StoryCoverManager.OnClose");
    }

    private static string Line
    {
        // The label is reached by its field name through SceneKit.Get and cast to UILabel, so Line
        // always shows the current page's text.
        get { return ((UILabel)SceneKit.Get(Find<StoryScriptManager>(), "m_ScriptLabel")).text; }
    }

    /// <summary>Presses the choice button with that index, as the player taps the n-th choice.</summary>
    private static void Choose(int index)
    {
        // The index in brackets selects which StorySelectionContents receives the tap.
        Tap("StorySelectionContents[" + index + "].OnSelectSelection");
    }

    /// <summary>Taps each end object's button once it can be closed; the story's rewards are granted at the last. A spin-off is left by its own button.</summary>
    private static List<string> CloseEndObjects()
    {
        var shown = new List<string>();
        StoryEndObjectController end = Find<StoryEndObjectController>();
        // The loop stops when no end object is left, when a spin-off appears, or after 8 objects.
        while (end != null && !(end is StorySpinOffObject) && shown.Count < 8)
        {
            shown.Add(end.GetType().Name);
            // Waiting 60 frames gives each end object time until it can be closed.
            Frames(60);
            // A like-point object is closed through its own method; every other end object is
            // closed with its OK button.
            if (end is LikePointUpObject likePoint)
            {
                likePoint.OnClosePointUpObj();
            }
            else
            {
                end.OnOkBtn();
            }
            Frames(1);
            StoryEndObjectController next = Find<StoryEndObjectController>();
            // If the same object is still found one frame later, the loop ends instead of closing
            // it again.
            end = next == end ? null : next;
        }
        return shown;
    }

    [Fact]
    public void PrologueRunsFromTheMainMenuToTheWaitRoom()
    {
        BootNamed();
        // Asking for the prologue lands in the story scene, which plays the prologue script.
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_Prologue, true);
        Frames(90);

        Assert.Equal("Scene_Story", ActiveScene);
        Assert.Equal("The first day at a new school.", Line);
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        // The second line is built from the saved first and last names.
        Assert.Equal("You must be the new student, Yuna Kim.", Line);
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Tap("StoryPrologueEndObj.OnEndObject");

        Assert.Equal("Scene_WaitRoom", ActiveScene);
        Assert.True(Data.storyData.isCompletePrologue);
        // The wait room's start popups of a first visit cover the room until they are closed.
        Assert.False(Program.Tap("WaitPlaceManager.OnChangeTapBtn:MyRoom"));
        // The three start popups are closed in the order they appear.
        Tap("SpecialAttendancePop.OnOkBtn");
        Tap("SpecialAttendPrizePop.OnOk");
        Tap("PackagePop.OnClosePopup");

        // The record's replay starts on the first page again and leaves to the record.
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_Record, true);
        Frames(90);
        // The replay starts again at the first page, and its end returns to the record scene.
        Tap("RecordSceneManager.ShowPrologue");
        Assert.Equal("The first day at a new school.", Line);
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Tap("StoryPrologueEndObj.OnEndObject");
        Assert.Equal("Scene_Record", ActiveScene);
    }

    [Fact]
    public void EpisodePlaysItsChoicesAndGrantsItsRewards()
    {
        BootNamed();
        // The 100 gold is seeded so that the gold choice can be paid.
        Data.SaveCurData("CanBuyValue", "100");
        StartEpisode();

        Assert.Equal("Good morning, Yuna!", Line);
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Choose(1);
        Assert.Equal("What a nice smile.", Line);
        // After the first choice the saved page index for episode 1 is 1.
        Assert.Equal("1", Data.GetData("StoryIndex_Episode_1_1"));
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Choose(0);
        // The gold choice costs 30, so 100 becomes 70.
        Assert.Equal("70", Data.GetData("CanBuyValue"));
        Assert.Equal("See you tomorrow, Yuna Kim.", Line);
        Assert.Equal("2", Data.GetData("RecordMinicutArr"));
        Tap("StorySceneManager.OnNextEpisodePageBtn");

        // The episode asks for the mid ad, which the wait room shows.
        var log = new List<string>();
        Application.LogCallback record = (text, stack, type) => log.Add(text);
        Application.logMessageReceived += record;
        // The like-point popup comes before the gacha ticket popup, and the spin-off panel ends
        // the loop.
        Assert.Equal(new[] { "LikePointUpObject", "StoryEndGotyaTicketPop" }, CloseEndObjects());
        // The episode opens his first spin-off story; its panel names him.
        Assert.Equal("Ben Hayes", Find<StorySpinOffObject>().labelArr_En[0].text);
        Tap("StorySpinOffObject.OnOkBtn");
        // After the spin-off OK: his spin-off story is at 0, both boys gain attraction, one ticket
        // is granted, the episode number moves to 1 and the page index is reset to 0.
        Assert.Equal("0", Data.GetData("SpinOffStory_boy_2"));
        Assert.Equal("5", Data.GetData("Boy_Attractive_Value_boy_1"));
        Assert.Equal("10", Data.GetData("Boy_Attractive_Value_boy_2"));
        Assert.Equal("1", Data.GetData("CanGotyaValue"));
        Assert.Equal("1", Data.GetData("EpisodeCurStoryNum"));
        Assert.Equal("0", Data.GetData("StoryIndex_Episode_1_1"));
        Frames(90);
        Assert.Equal("Scene_WaitRoom", ActiveScene);
        Application.logMessageReceived -= record;
        // The mid ad is logged only after the return to the wait room, so the log is collected
        // until then.
        Assert.Contains(log, line => line.StartsWith("BC21ADLib: mid ad shown"));
    }

    [Fact]
    public void CompetitionWonPaysGoldAndPlaysTheWinStory()
    {
        BootNamed();
        // The closet's wear of the Premium set: her attraction then beats the rival's 30%.
        Data.characterData.SaveGirlNormalLookWearData(eGirlNormalLookType.Premium, eNormalLookParts.Set, false);
        // Index 1 is the episode that holds the competition.
        Data.storyData.SetCurEpisodeNum(1);
        StartEpisode();
        Tap("StorySceneManager.OnNextEpisodePageBtn");

        Tap("StoryCompetitionObject.OnStoryContinue");
        // The win path is stored as the connected story of episode 2 and cleared once the episode
        // ends.
        Assert.Equal("Datas/EN/ConnectingStoryData/Competition/Win_2", Data.GetData("connectStory_Episode_2"));
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Assert.Equal("You were the one I was waiting for, Yuna.", Line);
        Tap("StorySceneManager.OnNextEpisodePageBtn");

        Assert.Equal(new[] { "LikePointUpObject", "StoryEndGetGoldPop" }, CloseEndObjects());
        // The gold popup leaves the gold at 100.
        Assert.Equal("100", Data.GetData("CanBuyValue"));
        Assert.Equal("10", Data.GetData("Boy_Attractive_Value_boy_3"));
        Assert.Equal("", Data.GetData("connectStory_Episode_2"));
        Assert.Equal("2", Data.GetData("EpisodeCurStoryNum"));
        Frames(90);
        Assert.Equal("Scene_WaitRoom", ActiveScene);
    }

    [Fact]
    public void CompetitionLostPlaysTheLoseStoryWithoutRewards()
    {
        BootNamed();
        Data.storyData.SetCurEpisodeNum(1);
        StartEpisode();
        Tap("StorySceneManager.OnNextEpisodePageBtn");

        Tap("StoryCompetitionObject.OnStoryContinue");
        // Continuing a lost competition brings up a dissuade popup, and the player goes on anyway.
        Tap("StoryCompetitionDissuadePop.OnContinueStoryBtn");
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Assert.Equal("They walk away together under her umbrella.", Line);
        Program.Tap("StorySceneManager.OnNextEpisodePageBtn");

        // No end object appears, gold and attraction stay at their default of 0, and the episode
        // number still moves on to 2.
        Assert.Null(Find<StoryEndObjectController>());
        Assert.Equal("0", Data.GetData("CanBuyValue", "0"));
        Assert.Equal("0", Data.GetData("Boy_Attractive_Value_boy_3", "0"));
        Assert.Equal("2", Data.GetData("EpisodeCurStoryNum"));
        Frames(90);
        Assert.Equal("Scene_WaitRoom", ActiveScene);
    }

    /// <summary>
    /// All episodes done: the wait room's start button offers the endings; the list is played as the start button is pressed.
    /// The player has been in the wait room today, so today's special attendance and its prize count as taken and the
    /// package popup is hidden for the day: no start popup opens.
    /// </summary>
    private static void PlayEndingList(params string[] lines)
    {
        HadTodaysWaitRoomPopups();
        // Index 3 is past the last episode, so the start button offers the endings.
        Data.storyData.SetCurEpisodeNum(3);
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom, true);
        Frames(90);
        Tap("WaitRoomSceneManager.OnStartEpisodeBtn");
        // Going on from the dissuade popup starts the first story of the list.
        Tap("StoryEndingDissuadePop.OnGoNextStoryBtn");
        for (int i = 0; i < lines.Length; i++)
        {
            // After the first story, the album alert is closed and start is pressed again to play
            // the next story.
            if (i > 0)
            {
                Tap("NextAlbumOpenAlertPop.OnClosePopup");
                Tap("WaitRoomSceneManager.OnStartEpisodeBtn");
            }
            Assert.Equal("Scene_Story", ActiveScene);
            Tap("StoryCoverManager.OnClose");
            Assert.Equal(lines[i], Line);
            Tap("StorySceneManager.OnNextEpisodePageBtn");
        }
    }

    [Fact]
    public void EndingsOfferTheHappyEndingOfABoyWhoseLikePointsReachedIt()
    {
        BootNamed();
        // An attraction of 90 makes boy_2's happy ending available.
        Data.characterData.SaveCharacterAttractiveForce(eCharacterType.boy_2, 90);
        PlayEndingList("On graduation day he waits at the gate for Yuna.", "Three years went by so fast.");
        Assert.True(Data.storyData.isCompleteEnding);

        var units = Object.FindObjectsOfType(typeof(StoryEndingSelectUnit)).Cast<StoryEndingSelectUnit>().ToList();
        // Of the 6 units shown, only boy_2's is marked as a happy ending.
        Assert.Equal(new[] { eCharacterType.boy_2 }, units.Where(u => u.m_IsHappyEnding).Select(u => u.m_BoyType));
        Assert.Equal(6, units.Count);
        // The unit at index 1 is chosen, and its choice is confirmed in the common popup.
        Tap("StoryEndingSelectUnit[1].OnSelectUnit");
        Tap("CommonPop.OnOK");
        Tap("StoryCoverManager.OnClose");
        Assert.Equal("I love you, Yuna Kim.", Line);
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        // Playing the happy ending unlocks its illustration.
        Assert.Equal("True", Data.GetData("OpenIllust_HappyEnding_boy_2"));
        Tap("StoryIllustObjectUnit.OnGoWaitRoomBtn");

        Assert.Equal(new[] { "StoryEndGotyaTicketPop" }, CloseEndObjects());
        Assert.Equal("1", Data.GetData("CanGotyaValue"));
        Assert.Equal("boy_2", Data.GetData("EndingStoryType"));
        Frames(90);
        // After a happy ending the game returns to the main scene, not the wait room.
        Assert.Equal("Scene_Main", ActiveScene);
    }

    [Fact]
    public void EndingsWithoutAHappyBoyLeaveTheNormalEndingToTheWaitRoom()
    {
        BootNamed();
        PlayEndingList("Three years went by so fast.");
        // With no boy at 90 or above, only the normal ending plays, and it returns to the wait
        // room.
        Assert.Equal("Scene_WaitRoom", ActiveScene);
        Assert.Equal("Normal", Data.GetData("EndingStoryType"));

        Tap("NextAlbumOpenAlertPop.OnClosePopup");
        // Pressing start again plays the story that follows the normal ending and marks the
        // endings complete.
        Tap("WaitRoomSceneManager.OnStartEpisodeBtn");
        Tap("StoryCoverManager.OnClose");
        Assert.Equal("A new spring begins for Yuna.", Line);
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Assert.Equal("Scene_WaitRoom", ActiveScene);
        Assert.True(Data.storyData.isCompleteEnding);
    }

    [Fact]
    public void EpisodeResumesAtItsSavedPageAndRefusesAGoldChoiceWithoutGold()
    {
        BootNamed();
        StartEpisode();
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Choose(1);
        Tap("StorySceneManager.OnNextEpisodePageBtn");

        // Leaving and starting again resumes at the gold choice.
        StartEpisode();
        // The saved page index 3 makes the episode resume at the gold choice.
        Assert.Equal("3", Data.GetData("StoryIndex_Episode_1_1"));
        Choose(0);
        // With no gold, neither the gold nor the ticket changes, and both choices stay on screen.
        Assert.Equal("0", Data.GetData("CanBuyValue", "0"));
        Assert.Equal("0", Data.GetData("CurScriptGotyaTicket_Episode_1", "0"));
        Assert.Equal(2, Object.FindObjectsOfType(typeof(StorySelectionContents)).Length);
        // The alert offers the gold shop; the player says no.
        Tap("CommonPop.OnCancel");

        Choose(1);
        Assert.Equal("See you tomorrow, Yuna Kim.", Line);
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        CloseEndObjects();
        // The spin-off panel leads to his room.
        Tap("StorySpinOffObject.OnGoSpinOffPage");
        Assert.Equal("Scene_HisRoom", ActiveScene);
        Assert.Equal("5", Data.GetData("Boy_Attractive_Value_boy_1"));
    }

    [Fact]
    public void ReviewObjectEndsTheEpisodeThatAsksForAReview()
    {
        BootNamed();
        // Index 2 is the episode that ends with the review object.
        Data.storyData.SetCurEpisodeNum(2);
        StartEpisode();
        Tap("StorySceneManager.OnNextEpisodePageBtn");
        Tap("StorySceneManager.OnNextEpisodePageBtn");

        Assert.Equal("StoryReviewObject", Find<StoryEndObjectController>().GetType().Name);
        Tap("StoryReviewObject.OnGoPreview");
        // Going to the review sets the review flag, and closing the completion popup returns to
        // the wait room.
        Assert.True(Data.UIdata.GetIsDoingReview());
        Tap("ReviewCompletePop.OnOk");

        Assert.Equal("Scene_WaitRoom", ActiveScene);
        // The episode number moves to 3, and the episodes are marked complete.
        Assert.Equal("3", Data.GetData("EpisodeCurStoryNum"));
        Assert.Equal("true", Data.GetData("IsCompleteEpisode"));
    }
}
