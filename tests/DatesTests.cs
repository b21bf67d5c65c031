using UnityEngine;
using Xunit;
using static CommonDefine;

public class DatesTests : TestWorld
{
    public DatesTests()
    {
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error)
            {
                System.IO.File.AppendAllText("/tmp/dates/exc.log", type + " " + text + "\n" + stack + "\n");
            }
        };
    }

    private static void Open(eScene scene)
    {
        GameBase.Instance.sceneManager.OnChangeScene(scene, false);
        Frames(90);
        Assert.Equal(scene.ToString(), ActiveScene);
    }

    [Fact]
    public void ANormalDateStartsItsStory()
    {
        Boot();
        Open(eScene.Scene_SelectDate);
        Tap("DateStoryInfoController.OnSelectBoyBtn:boy_3");
        Tap("DateSelectController.OnSelectDateBtn:NormalDate_2");
        Tap("DateTipBoxController.OnGoDateBtn");

        Assert.Equal("Scene_Story", ActiveScene);
        Assert.Equal("Datas/EN/DateData/DateStory/NormalDate_2_boy_3", Data.storyData.storyResourceData.loadFilePath);
    }
}
