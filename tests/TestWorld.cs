using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in an empty world with its own save folder, as a fresh install.</summary>
public abstract class TestWorld : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>Exceptions the game's scripts threw into the player loop while the test ran.</summary>
    protected static readonly List<string> Exceptions = new List<string>();

    static TestWorld()
    {
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (type == LogType.Exception)
            {
                Exceptions.Add(text);
            }
        };
    }

    protected TestWorld()
    {
        Clear();
        Exceptions.Clear();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveFolder);
    }

    public void Dispose()
    {
        string thrown = string.Join("\n", Exceptions);
        Clear();
        if (Directory.Exists(SaveFolder))
        {
            Directory.Delete(SaveFolder, true);
        }
        Assert.True(thrown.Length == 0, "the game threw: " + thrown);
    }

    private static void Clear()
    {
        // Handlers that destroyed scripts left on the game's static events would fire into the next test.
        foreach (Type type in typeof(GameBase).Assembly.GetTypes())
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !type.ContainsGenericParameters && f.GetValue(null) is Delegate d)
                {
                    Delegate kept = null;
                    foreach (Delegate h in d.GetInvocationList())
                    {
                        if (!(h.Target is Object o) || o)
                        {
                            kept = Delegate.Combine(kept, h);
                        }
                    }
                    f.SetValue(null, kept);
                }
            }
        }
        foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>())
        {
            if (go && go.transform.parent == null)
            {
                Object.DestroyImmediate(go);
            }
        }
    }

    protected static void Frames(int n)
    {
        PlayerLoop.RunFrames(n);
    }

    /// <summary>The player's start: the server stand-in, the scene builders and the boot scene, run until the ad SDK is up.</summary>
    protected static GameBase Boot()
    {
        GameServer.Start();
        Scenes.RegisterAll();
        GameBase gameBase = Player.Boot.Build();
        Frames(30);
        return gameBase;
    }

    /// <summary>Quits the game and starts it again on the same save.</summary>
    protected static GameBase Restart()
    {
        Application.Quit();
        Clear();
        return Boot();
    }

    /// <summary>Boots, agrees to the permission popup and lets the brand cover's animation end, which opens the intro.</summary>
    protected static GameBase BootToIntro()
    {
        GameBase gameBase = Boot();
        Tap("RSDKManager.OnAgreementOK");
        Tap("BrandAniController.OnEndAni");
        return gameBase;
    }

    /// <summary>A returning player has had today's wait-room start popups: the attendance, its prize, and the package popup hidden for the day.</summary>
    protected static void HadTodaysWaitRoomPopups()
    {
        string today = GameBase.Instance.conditionManager.Now.ToString();
        Data.SaveCurData("specailAttendDay", today);
        Data.SaveCurData("specailPrizeDay", today);
        Data.SaveCurData("isShowPK", "True");
        Data.SaveCurData("pkHideDay", today);
    }

    /// <summary>
    /// Closes what the main menu opens on entry, as a person does before pressing its buttons: the book and
    /// character-goods ad popups, then the three reward popups of the server's welcome event.
    /// </summary>
    protected static void CloseTheMainMenuPopups()
    {
        Tap("BookAdPop.OnClosePopup");
        Tap("CharacterGoodsPop.OnClosePopup");
        Tap("GetEventItemRewardPop.OnClosePopup");
        Tap("GetEventItemRewardPop.OnClosePopup");
        Tap("GetEventItemRewardPop.OnClosePopup");
    }

    /// <summary>Presses what a button calls, then lets the game run three seconds.</summary>
    protected static void Tap(string tap)
    {
        Assert.True(Program.Tap(tap), "nothing to tap for " + tap);
        Frames(90);
    }

    protected static string ActiveScene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    protected static DataManager Data
    {
        get { return GameBase.Instance.dataManager; }
    }
}
