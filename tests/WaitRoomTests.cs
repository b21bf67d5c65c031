using System;
using UnityEngine;
using Xunit;
using static CommonDefine;

public class WaitRoomTests : TestWorld
{
    /// <summary>A returning guest player with a name and the prologue done, booted and taken to the wait room.</summary>
    private static void EnterWaitRoom()
    {
        PlayerPrefs.SetString("LoginType", "Guest");
        PlayerPrefs.SetString("GirlFirstlName", "Kim");
        PlayerPrefs.SetString("GirlLastlName", "Yuna");
        PlayerPrefs.SetString("isCompletePrologue", "True");
        Boot();
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
    }

    [Fact]
    public void Probe()
    {
        EnterWaitRoom();
        Assert.Equal("Scene_WaitRoom", ActiveScene);
    }
}
