/*
 * Drives the game from its first boot through the intro, login, main menu, naming and settings,
 * and checks the active scene, the popups found and the saved data after each tapped handler. Each
 * test starts from whatever PlayerPrefs it seeds before Boot or BootToIntro, and those seeded
 * values decide which path the start takes. Restart shows what carries over to the next start. Log
 * callbacks capture the lines that open URLs so the tests can check which link a button opens.
 */
using System;
using UnityEngine;
using Xunit;
using static CommonDefine;

/// <summary>The way from the first start to the wait room: boot, intro and login, main menu, naming, asset download.</summary>
public class StartTests : TestWorld
{
    [Fact]
    public void BootShowsThePermissionThenTheBrandCoverThenTheIntroInEnglish()
    {
        GameBase gameBase = Boot();
        // On a first boot the permission panel is shown, and the localization is already English.
        Assert.True(gameBase.SDKManager.accessPermissionObj.activeSelf);
        Assert.Equal("OK", Localization.Get("COMMON_OK"));

        // Both the access button and the agreement are tapped before the brand cover scene loads.
        Tap("RSDKManager.onClick_button_acess");
        Tap("RSDKManager.OnAgreementOK");
        Assert.Equal("Scene_BrandCover", ActiveScene);
        Tap("BrandAniController.OnEndAni");
        Assert.Equal("Scene_Intro", ActiveScene);

        // The next start keeps the permission and goes on without asking.
        Restart();
        // After Restart the panel stays hidden and boot goes straight to the brand cover, which
        // shows that the agreement was kept.
        Assert.False(GameBase.Instance.SDKManager.accessPermissionObj.activeSelf);
        Assert.Equal("Scene_BrandCover", ActiveScene);
    }

    [Fact]
    public void AGuestGoesOnToTheMainMenuOnlyAfterLoggingIn()
    {
        BootToIntro();
        Assert.NotNull(Find<LoginPop>());
        // Going on from the intro without any login leaves the scene at the intro.
        Tap("IntroSceneManager.OnGoNextScene");
        Assert.Equal("Scene_Intro", ActiveScene);

        // The guest check opens a confirmation popup; playing as a guest then lets the intro
        // continue, and the login type is saved as Guest.
        Tap("LoginManager.OnCheckGuest");
        Assert.NotNull(Find<GuestLoginPop>());
        Tap("LoginManager.OnPlayGuest");
        Tap("IntroSceneManager.OnGoNextScene");
        Assert.Equal("Scene_Main", ActiveScene);
        Assert.Equal("Guest", Data.GetLocalData(DataManager.LOGIN_TYPE, string.Empty));
    }

    [Fact]
    public void ANewPlayerNamesTheHeroineThenDownloadsTheBundlesAndStartsThePrologue()
    {
        BootToIntro();
        Tap("LoginManager.OnPlayGuest");
        Tap("IntroSceneManager.OnGoNextScene");
        CloseTheMainMenuPopups();
        Tap("MainSceneManager.OnChangeScene:Scene_WaitRoom");
        // With no name saved, asking for the wait room keeps the main scene so the naming step can
        // run first.
        Assert.Equal("Scene_Main", ActiveScene);

        // The text after the colon is split at the comma into first and last name; both are empty
        // here, so a prompt appears and nothing is saved.
        Tap("MakeNameManager.OnOKBtn:,");
        Assert.Contains("Please enter a name.", GameBase.Instance.popupManager.commonPopupObj.mentLabel.text);
        Assert.Equal(string.Empty, Data.GetData("GirlFirstlName"));
        Tap("CommonPop.OnOK");

        // Both names are stored only after the common popup is confirmed, and the game then moves
        // into either the prologue or the story scene; both are accepted.
        Tap("MakeNameManager.OnOKBtn:Kim,Yuna");
        Tap("CommonPop.OnOK");
        Assert.Equal("Kim", Data.GetData("GirlFirstlName"));
        Assert.Equal("Yuna", Data.GetData("GirlLastlName"));
        Assert.Contains(ActiveScene, new[] { "Scene_Prologue", "Scene_Story" });
    }

    [Fact]
    public void AReturningPlayerGoesFromTheMainMenuToTheWaitRoom()
    {
        // Seeding the names, a finished prologue and a guest login before boot skips the naming
        // and prologue steps and lets the intro continue without a login tap.
        PlayerPrefs.SetString("GirlFirstlName", "Kim");
        PlayerPrefs.SetString("GirlLastlName", "Yuna");
        PlayerPrefs.SetString("isCompletePrologue", "True");
        PlayerPrefs.SetString(DataManager.LOGIN_TYPE, "Guest");
        BootToIntro();
        Tap("IntroSceneManager.OnGoNextScene");
        CloseTheMainMenuPopups();
        Tap("MainSceneManager.OnChangeScene:Scene_WaitRoom");
        // The wait room scene loads over several frames, so the test waits before checking it.
        Frames(90);
        Assert.Equal("Scene_WaitRoom", ActiveScene);
    }

    [Fact]
    public void TheMainMenuButtonsOpenTheirPopupsAndTheRecord()
    {
        PlayerPrefs.SetString(DataManager.LOGIN_TYPE, "Guest");
        BootToIntro();
        Tap("IntroSceneManager.OnGoNextScene");
        CloseTheMainMenuPopups();
        Tap("MainSceneManager.OnSettingPopBtn");
        Assert.NotNull(Find<SettingPopup>());
        string opened = null;
        // Only log lines that start with the OpenURL prefix replace the recorded text, so opened
        // always holds the most recent URL opened.
        Application.LogCallback record = (text, stack, type) => opened = text.StartsWith("Application.OpenURL") ? text : opened;
        Application.logMessageReceived += record;
        Tap("SettingPopup.OnPersonalInfoLinkBtn");
        Assert.Equal("Application.OpenURL: http://admin.becomead.com/provision/provision.php?lang=en", opened);
        Tap("SettingPopup.OnClosePopup");
        Tap("MainSceneManager.OnCouponBtn");
        Assert.NotNull(Find<CouponPop>());
        Tap("CouponPop.OnCancel");
        Tap("MainSceneManager.OnBannerEvent");
        // The callback is removed before the last check so that later log lines cannot change the
        // result.
        Application.logMessageReceived -= record;
        Assert.Equal("Application.OpenURL: https://www.example.com/event", opened);
        Tap("MainSceneManager.OnGoRecordSceneBtn");
        Assert.Equal("Scene_Record", ActiveScene);
    }

    [Fact]
    public void ACloudSaveComesBackOnAFreshInstall()
    {
        BootToIntro();
        Tap("LoginManager.OnLogin");
        // A value is saved, pushed to the cloud and given frames to finish; deleting all prefs
        // then imitates a fresh install before the cloud check.
        Data.SaveCurData("CanBuyValue", "1234");
        Data.SaveCloud();
        Frames(30);

        PlayerPrefs.DeleteAll();
        Tap("LoginManager.OnCloud");
        LoginManager login = Find<LoginManager>();
        Assert.NotEqual(string.Empty, login.lastSaveDataDate);
        // The popup text is built from the save date that LoginManager read from the cloud.
        Assert.Equal("A saved game from " + login.lastSaveDataDate + " was found. Load it?", Find<OpenSaveDataPop>().saveDataInfoLabel.text);
        // Loading the cloud save restores the saved value locally and records the login type as
        // CloudLogin.
        Tap("LoginManager.OnSaveCloudDataToLocal");
        Assert.Equal("1234", Data.GetData("CanBuyValue"));
        Assert.Equal("CloudLogin", Data.GetLocalData(DataManager.LOGIN_TYPE, string.Empty));
    }

    [Fact]
    public void TheServerTimeCountsANewAttendanceDayOnce()
    {
        // A final date two days back with a count of 3 makes the boot-time check count a new day:
        // the check succeeds and the count becomes 4.
        PlayerPrefs.SetString(eFinalSaveData.FinalDate.ToString(), DateTime.Now.AddDays(-2).ToString());
        PlayerPrefs.SetString(eCondition.AttendanceCount.ToString(), "3");
        Boot();
        Assert.True(GameBase.Instance.conditionManager.isSuccess);
        Assert.Equal(4, GameBase.Instance.conditionManager.attendCount);

        // Quitting saves the final date, so a start later the same day counts no new day.
        Restart();
        Assert.Equal(4, GameBase.Instance.conditionManager.attendCount);
    }
}

/// <summary>The settings popup of the main menu, and the test tools behind the test mode.</summary>
public class SettingsTests : TestWorld
{
    [Fact]
    public void SettingsChangeVolumesAndVibrationAndKeepThem()
    {
        PlayerPrefs.SetString(DataManager.LOGIN_TYPE, "Guest");
        BootToIntro();
        Tap("IntroSceneManager.OnGoNextScene");
        CloseTheMainMenuPopups();
        Tap("MainSceneManager.OnSettingPopBtn");
        // The state is read before toggling, so the check below expects the opposite value.
        bool vibrate = Data.UIdata.vibrateState;

        // Volumes are given after the colon; a music volume of 0 also sets the Music audio
        // category to 0 and changes the thumb sprite.
        Tap("SettingPopup.OnBGMVolumeChange:0");
        Tap("SettingPopup.OnSFXVolumeChange:0.5");
        Tap("SettingToggleManager.OnToggle");
        Assert.Equal(0f, Data.UIdata.BgmVolume);
        Assert.Equal(0.5f, Data.UIdata.SfxVolume);
        Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
        Assert.Equal("progressbar_p1_4", Find<SettingPopup>().BGMThumb.spriteName);
        Assert.Equal(!vibrate, Data.UIdata.vibrateState);
    }

    [Fact]
    public void SettingsChangeTheNameAfterItsConfirmation()
    {
        PlayerPrefs.SetString(DataManager.LOGIN_TYPE, "Guest");
        PlayerPrefs.SetString("GirlFirstlName", "Kim");
        PlayerPrefs.SetString("GirlLastlName", "Yuna");
        BootToIntro();
        Tap("IntroSceneManager.OnGoNextScene");
        CloseTheMainMenuPopups();
        Tap("MainSceneManager.OnSettingPopBtn");
        // The default label shows the saved first name.
        Assert.Equal("Kim", Find<SettingNameChanger>().famNameDefalutLabel.text);

        // An empty first part keeps the first name, and the new last name is not saved until the
        // common popup is confirmed.
        Tap("SettingNameChanger.OnOKBtn:,Mina");
        Assert.Equal("Yuna", Data.GetData("GirlLastlName"));
        Tap("CommonPop.OnOK");
        Assert.Equal("Kim", Data.GetData("GirlFirstlName"));
        Assert.Equal("Mina", Data.GetData("GirlLastlName"));
    }

    [Fact]
    public void TestToolsWorkOnlyInTestMode()
    {
        GameBase gameBase = Boot();
        // Without test mode the test popup stays hidden.
        Assert.False(gameBase.testPop.activeSelf);

        // The player's test-mode setting, as the inspector's check box.
        Environment.SetEnvironmentVariable("GAME_TEST_MODE", "1");
        gameBase = Restart();
        // The variable is cleared right after Restart so that later boots run without test mode,
        // while this instance keeps the flag it read.
        Environment.SetEnvironmentVariable("GAME_TEST_MODE", null);
        Assert.True(gameBase.isTestMode);
        Assert.True(gameBase.testPop.activeSelf);
        // The gold is a string, so it is parsed before and after; the two taps together add 3500.
        string gold = gameBase.goodsManager.canBuyValue;
        Tap("TestPopup.OnAddGoldBtn");
        Tap("Global_Cheat.AddCoin");
        Assert.Equal(int.Parse(gold) + 3500, int.Parse(gameBase.goodsManager.canBuyValue));

        // The plus-day tap sets the test date one day ahead of now, and the next-scene tap goes
        // back to the intro.
        Tap("TestScene.OnPlusDay");
        Tap("TestScene.OnNextScene");
        Assert.Equal("Scene_Intro", ActiveScene);
        Assert.Equal(DateTime.Now.AddDays(1).Date, gameBase.timeCheckManager.testDateTime.Date);
    }
}
