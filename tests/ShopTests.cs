using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static CommonDefine;

public class ShopTests : TestWorld, IDisposable
{
    private readonly List<string> m_Log = new List<string>();

    public ShopTests()
    {
        Application.logMessageReceived += Record;
    }

    public new void Dispose()
    {
        Application.logMessageReceived -= Record;
        BecomeInappManager.TestApprovePurchases = false;
        base.Dispose();
    }

    private void Record(string text, string stack, LogType type)
    {
        m_Log.Add(text);
    }

    private bool Logged(string text)
    {
        return m_Log.Any(line => line.Contains(text));
    }

    /// <summary>A returning guest with a name, the prologue done and the server's running event had, booted to the main menu; the ad popups that open there are closed.</summary>
    private static void EnterMain(bool closeAds = true)
    {
        PlayerPrefs.SetString("RaisedTimeEvents", "welcome-event,");
        PlayerPrefs.SetString("LoginType", "Guest");
        PlayerPrefs.SetString("GirlFirstlName", "Kim");
        PlayerPrefs.SetString("GirlLastlName", "Yuna");
        PlayerPrefs.SetString("isCompletePrologue", "True");
        BootToIntro();
        Tap("IntroSceneManager.OnGoNextScene");
        Assert.Equal("Scene_Main", ActiveScene);
        if (closeAds)
        {
            CloseAds();
        }
    }

    private static void CloseAds()
    {
        Tap("BookAdPop.OnClosePopup");
        Tap("CharacterGoodsPop.OnClosePopup");
    }

    /// <summary>
    /// EnterMain, then on to the wait room. The player has been there today: today's special attendance and its prize
    /// count as taken and the package popup is hidden for the day, so no start popup opens.
    /// </summary>
    private static void EnterWaitRoom()
    {
        EnterMain();
        HadTodaysWaitRoomPopups();
        Tap("MainSceneManager.OnChangeScene:Scene_WaitRoom");
        Assert.Equal("Scene_WaitRoom", ActiveScene);
    }

    /// <summary>The front popup of that type (the copy the popup manager opened).</summary>
    private static T Popup<T>() where T : Component
    {
        return GameBase.Instance.popupManager.popupRoot.GetComponentsInChildren<T>().LastOrDefault();
    }

    /// <summary>Presses OK on the open common popup.</summary>
    private static void PressOK()
    {
        Popup<CommonPop>().OnOK();
        Frames(90);
    }

    private static string Gold
    {
        get { return Data.GetData(RGoodsManager.CAN_BUY_VALUE, "0"); }
    }

    private static string Tickets
    {
        get { return Data.GetData(RGoodsManager.CAN_GOTYA_VALUE, "0"); }
    }

    // The charge shop opens on the tab of its button and the tabs switch.
    [Fact]
    public void TheChargeShopOpensOnItsTabAndSwitchesTabs()
    {
        EnterMain();
        Tap("MainSceneManager.OnEventBtn");
        ChargeGoodsPop pop = Popup<ChargeGoodsPop>();
        Assert.Equal(new[] { false, false, false, true }, pop.tapGroupArr.Select(g => g.activeSelf));

        Tap("ChargeGoodsPop.OnSelectChargeTap:gold,true");
        Assert.Equal(new[] { true, false, false, false }, pop.tapGroupArr.Select(g => g.activeSelf));
        ChargeGoldUnit[] units = pop.tapGroupArr[0].GetComponentsInChildren<ChargeGoldUnit>();
        Assert.Equal(new[] { "X1000", "X3000", "X6000" }, units.Select(u => u.chargeValue.text));
        Assert.Equal("gold_pack_2", units[1].goodsInfo.inAppKey);
    }

    // Gotya tickets bought with gold after the confirmation.
    [Fact]
    public void GotyaTicketsAreBoughtWithGold()
    {
        EnterMain();
        Data.SaveCurData(RGoodsManager.CAN_BUY_VALUE, "1000");
        Tap("MainSceneManager.OnEventBtn");
        Tap("ChargeGoodsPop.OnSelectChargeTap:gotya,true");
        Tap("ChargeGotyaUnit.OnCharge");
        Assert.Equal("1000", Gold);
        PressOK();

        Assert.Equal("900", Gold);
        Assert.Equal("1", Tickets);
        Assert.Equal("1 gotya tickets", Popup<GetEventItemRewardPop>().itemGetInfoLabel.text);
    }

    [Fact]
    public void GotyaTicketsAreRefusedWhenGoldIsShortAndTheShopTurnsToGold()
    {
        EnterMain();
        Data.SaveCurData(RGoodsManager.CAN_BUY_VALUE, "50");
        Tap("MainSceneManager.OnEventBtn");
        Tap("ChargeGoodsPop.OnSelectChargeTap:gotya,true");
        Tap("ChargeGotyaUnit.OnCharge");
        Assert.Contains("Not enough gold", Popup<CommonPop>().mentLabel.text);
        PressOK();

        Assert.Equal("50", Gold);
        Assert.Equal("0", Tickets);
        ChargeGoodsPop pop = Popup<ChargeGoodsPop>();
        Assert.Single(GameBase.Instance.popupManager.popupRoot.GetComponentsInChildren<ChargeGoodsPop>());
        Assert.True(pop.tapGroupArr[(int)eChargeType.gold].activeSelf);
    }

    // The billing stand-in answers every purchase unpaid, so nothing is given.
    [Fact]
    public void AnUnpaidPurchaseGivesNothing()
    {
        EnterMain();
        Tap("MainSceneManager.OnEventBtn");
        Tap("ChargeGoodsPop.OnSelectChargeTap:gold,true");
        Tap("ChargeGoldUnit.OnCharge");
        Tap("ChargeGoodsPop.OnSelectChargeTap:package,true");
        Tap("PK_GotyaTicket.OnSelectPK");

        Assert.True(Logged("purchase of gold_pack_1 refused"));
        Assert.True(Logged("purchase of pk_gotya_ticket refused"));
        Assert.Equal("0", Gold);
        Assert.Equal("0", Tickets);
        Assert.Equal("false", Data.GetData("buy_goldPack1", "false"));
        Assert.Equal(string.Empty, Data.GetData(UIData.REWARD_PACK_ITEM, string.Empty));
    }

    [Fact]
    public void APaidPurchaseGivesItsGoodsAndIsRecorded()
    {
        EnterMain();
        Tap("MainSceneManager.OnEventBtn");
        Tap("ChargeGoodsPop.OnSelectChargeTap:gold,true");
        BecomeInappManager.TestApprovePurchases = true;
        try
        {
            Tap("ChargeGoldUnit.OnCharge");
        }
        finally
        {
            BecomeInappManager.TestApprovePurchases = false;
        }

        Assert.Equal("1000", Gold);
        Assert.Equal("true", Data.GetData("buy_goldPack1", "false"));
        Assert.Equal("goldPack1", Data.GetData(UIData.REWARD_PACK_ITEM, string.Empty));
        Assert.NotNull(Popup<ItemRewardPop>());
    }

    // The free-charge video adds its gold, counts towards the day's five and once as a rewarded video.
    [Fact]
    public void TheFreeChargeVideoAddsGoldAndCountsForTheDay()
    {
        EnterMain();
        Tap("MainSceneManager.OnEventBtn");
        Tap("ChargeGoodsPop.OnVideoAD");

        Assert.Equal("60", Gold);
        Assert.Equal("1", Data.GetData("MissionChargePopMovAds", "0"));
        Assert.Equal("1", Data.GetData("MissionMovAds", "0"));
        Assert.Equal("1/5", Popup<ChargeGoodsPop>().videoCountLabel.text);
    }

    [Fact]
    public void TheVideoCountIsCappedForTheDayAndStartsAgainTheNextDay()
    {
        EnterMain();
        Data.SaveCurData("MissionChargePopMovAds", "5");
        Data.SaveCurData("popMovAD", DateTime.Now.ToString());
        Tap("MainSceneManager.OnEventBtn");
        Assert.True(Popup<ChargeGoodsPop>().moveAdCompleteObj.activeSelf);
        // Closing the shop untouched offers the induce popup, which refuses a sixth video today.
        Popup<ChargeGoodsPop>().OnClosePopup();
        Frames(10);
        Tap("ChargeInducePop.OnVideoAD");
        Assert.Contains(Localization.Get("FREE_AD_ALERT"), Popup<CommonPop>().mentLabel.text);
        Assert.Equal("0", Gold);
        PressOK();
        Popup<ChargeInducePop>().OnClosePopup();
        Frames(10);

        Data.SaveCurData("popMovAD", DateTime.Now.AddDays(-1).ToString());
        Tap("MainSceneManager.OnEventBtn");
        Assert.Equal("0", Data.GetData("MissionChargePopMovAds", "5"));
        Assert.Equal("0/5", Popup<ChargeGoodsPop>().videoCountLabel.text);
    }

    // The package popup opens on entering the wait room, on its limited tab, until hidden for the day.
    [Fact]
    public void ThePackagePopupOpensOnEntryUntilHiddenForTheDay()
    {
        EnterMain();
        Data.SaveCurData("specailAttendDay", GameBase.Instance.conditionManager.Now.ToString());
        Data.SaveCurData("specailPrizeDay", GameBase.Instance.conditionManager.Now.ToString());
        Tap("MainSceneManager.OnChangeScene:Scene_WaitRoom");
        PackagePop pop = Popup<PackagePop>();
        Assert.True(pop.tapGroup[(int)PackagePop.eTapGroup.LimitedTap].activeSelf);
        Assert.NotEqual(string.Empty, Data.GetData("LimitedGoldPK", string.Empty));

        Tap("PackagePop.OnDontShowTodayCheck:True");
        Tap("PackagePop.OnClosePopup");
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        Assert.Null(Popup<PackagePop>());

        Data.SaveCurData("pkHideDay", DateTime.Now.AddDays(-1).ToString());
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_WaitRoom);
        Frames(90);
        Assert.NotNull(Popup<PackagePop>());
        Assert.Equal("False", Data.GetData("isShowPK", "false"));
    }

    [Fact]
    public void ALimitedPackageIsHiddenAfterItsTime()
    {
        EnterWaitRoom();
        Data.SaveCurData("LimitedGoldPK", DateTime.Now.AddDays(-2).ToString());
        Tap("WaitRoomSceneManager.OnPackageBtn");
        PackagePop pop = Popup<PackagePop>();
        Assert.False(pop.selectTapGroup[(int)PackagePop.eTapGroup.LimitedTap].gameObject.activeSelf);
        Assert.True(pop.tapGroup[(int)PackagePop.eTapGroup.StoryTap].activeSelf);
    }

    [Fact]
    public void ALimitedPackIsHiddenInTheShopAfterItsTime()
    {
        EnterMain();
        Tap("MainSceneManager.OnEventBtn");
        Assert.True(Popup<ChargePopLimitedGoldPack>().limitedObj.activeSelf);
        Popup<ChargeGoodsPop>().OnClosePopup();
        Frames(10);
        // Closing the shop untouched offers the induce popup, which is closed too.
        Tap("ChargeInducePop.OnClosePopup");

        Data.SaveCurData("LimitedGoldPK", DateTime.Now.AddDays(-2).ToString());
        Tap("MainSceneManager.OnEventBtn");
        Assert.False(Popup<ChargePopLimitedGoldPack>().limitedObj.activeSelf);
    }

    // The every-day gold package, bought (test approval), then its gold once a day.
    [Fact]
    public void TheEveryDayGoldIsGivenOnceADay()
    {
        EnterMain();
        Tap("MainSceneManager.OnEventBtn");
        BecomeInappManager.TestApprovePurchases = true;
        try
        {
            Tap("PK_EverydayGold.OnSelectPK");
        }
        finally
        {
            BecomeInappManager.TestApprovePurchases = false;
        }
        Assert.Equal("true", Data.GetData("buy_everyGold", "false"));
        Assert.Equal("0", Gold);
        Popup<ChargeGoodsPop>().OnClosePopup();
        Frames(10);

        Tap("MainSceneManager.OnEventBtn");
        Assert.True(Popup<EverydayGoldEvent>().eventObj.activeSelf);
        Tap("EverydayGoldEvent.OnGoldReward");
        Assert.Equal("5000", Gold);
        Assert.Equal("You got today's 5000 gold!", Popup<CommonPop>().mentLabel.text.Replace("[3e3e3e]", "").Replace("[-]", ""));
        Tap("CommonPop.OnOK");
        Tap("EverydayGoldEvent.OnGoldReward");
        Assert.Equal("5000", Gold);
    }

    // A valid coupon pays out; a used, an unknown and an empty code are refused with their messages.
    [Fact]
    public void ACouponPaysOutItsRewardsOnce()
    {
        GameServer.AddCoupon("SHOP-TICKETS", DateTime.MaxValue, (0, 100), (1, 5));
        EnterMain();
        Tap("MainSceneManager.OnCouponBtn");
        Tap("CouponPop.OnOK:shop-tickets");
        Assert.Equal("100", Gold);
        Assert.Equal("5", Tickets);
        Assert.Equal(Localization.Get("COUPON_REWARD_TITLE"), (string)Popup<ItemRewardPop>().couponDescTitle);
        Popup<ItemRewardPop>().OnClosePopup();
        Frames(10);
        Popup<ItemRewardPop>().OnClosePopup();
        Frames(10);

        Tap("MainSceneManager.OnCouponBtn");
        Tap("CouponPop.OnOK:SHOP-TICKETS");
        Assert.Contains(Localization.Get("Text_CUA"), Popup<CommonPop>().mentLabel.text);
        Assert.Equal("100", Gold);
    }

    [Theory]
    [InlineData("NO-SUCH-CODE")]
    [InlineData("")]
    public void AnUnknownOrEmptyCouponIsRefused(string code)
    {
        EnterMain();
        Tap("MainSceneManager.OnCouponBtn");
        Tap("CouponPop.OnOK:" + code);
        Assert.Contains(Localization.Get("COUPON_NUM_FAIL"), Popup<CommonPop>().mentLabel.text);
        Assert.Equal("0", Gold);
    }

    // The server's running time event pays its rewards on entering the main menu, once per player.
    [Fact]
    public void AServerTimeEventPaysOutOnceOnTheMainMenu()
    {
        PlayerPrefs.SetString("LoginType", "Guest");
        PlayerPrefs.SetString("GirlFirstlName", "Kim");
        // The main menu's ad popups are hidden for the day, so the event's reward popup opens first.
        PlayerPrefs.SetString("isShowBook", "True");
        PlayerPrefs.SetString("isShowGoods", "True");
        PlayerPrefs.SetString("bookHideDay", DateTime.Now.ToString());
        BootToIntro();
        Tap("IntroSceneManager.OnGoNextScene");
        Assert.Equal("300", Gold);
        Assert.Equal("2", Tickets);
        Assert.Equal("1", Data.GetData("CanOpenKeyValue", "0"));
        GetEventItemRewardPop reward = Popup<GetEventItemRewardPop>();
        Assert.Equal("300 gold", reward.itemGetInfoLabel.text);
        Assert.Equal("Welcome gold", reward.itemDescLabel.text);
        // The event's three reward popups (gold, tickets, key) are closed before the menu's buttons.
        Tap("GetEventItemRewardPop.OnClosePopup");
        Assert.Equal("2 gotya tickets", Popup<GetEventItemRewardPop>().itemGetInfoLabel.text);
        Tap("GetEventItemRewardPop.OnClosePopup");
        Tap("GetEventItemRewardPop.OnClosePopup");

        Tap("MainSceneManager.OnGoRecordSceneBtn");
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_Main, true);
        Frames(90);
        Assert.Equal("Scene_Main", ActiveScene);
        Assert.Equal("300", Gold);
        Assert.Equal("2", Tickets);
    }

    // The icon ad on the main menu (hidden under popups), its ad popups until hidden for the day, the front ad from the second launch, the mid ad.
    [Fact]
    public void AdsAreRequestedWhereTheCodeAsks()
    {
        EnterMain(false);
        Assert.True(Logged("icon ad shown"));
        Assert.False(Logged("front ad shown"));
        Assert.Equal("true", PlayerPrefs.GetString("isFirstReqADF", "false"));

        Tap("BookAdPop.OnDontShowTodayCheck:True");
        Tap("BookAdPop.OnClosePopup");
        Tap("CharacterGoodsPop.OnNextAD");
        Assert.Equal("More character goods", Popup<CharacterGoodsPop>().adTitleLabel.text);
        Tap("CharacterGoodsPop.OnDontShowTodayCheck:True");
        Tap("CharacterGoodsPop.OnClosePopup");
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_Main);
        Frames(90);
        Assert.Null(Popup<BookAdPop>());
        Assert.Null(Popup<CharacterGoodsPop>());

        m_Log.Clear();
        Tap("MainSceneManager.OnGoPrevAD");
        Assert.True(Logged("icon ad hidden"));
        Tap("PrevADPop.GoNetwork");
        Assert.Equal("true", Data.GetData("prevADReward", "false"));
        Tap("PrevADPop.OnClosePopup");

        Data.UIdata.isShowMidAD = true;
        Tap("MainSceneManager.OnChangeScene:Scene_WaitRoom");
        Assert.True(Logged("mid ad shown"));
        Assert.False(Data.UIdata.isShowMidAD);
    }

    // The icon ad is the main menu's alone; a named player's way on to the wait room, the bundles loaded, leaves it hidden.
    [Fact]
    public void TheIconAdIsHiddenOutsideTheMainMenu()
    {
        EnterWaitRoom();
        GameBase.Instance.sceneManager.OnChangeScene(eScene.Scene_Main);
        Frames(90);
        CloseAds();
        Tap("MainSceneManager.OnChangeScene:Scene_WaitRoom");
        Assert.Equal("BC21ADLib: icon ad hidden", m_Log.Last(line => line.Contains("icon ad")));
    }

    [Fact]
    public void TheFrontAdShowsFromTheSecondLaunch()
    {
        PlayerPrefs.SetString("isFirstReqADF", "true");
        EnterMain();
        Assert.True(Logged("front ad shown and closed"));
    }

    // The offerwall opens from the shop and counts as using it: no induce popup on closing.
    [Fact]
    public void TheOfferwallOpensAndClosingTheShopThenAsksNothing()
    {
        EnterMain();
        Tap("MainSceneManager.OnEventBtn");
        Tap("ChargeGoodsPop.OnTapJoy");
        Assert.True(Logged("Tapjoy"));
        Popup<ChargeGoodsPop>().OnClosePopup();
        Frames(10);
        Assert.Null(Popup<ChargeInducePop>());
        Assert.Equal("0", Gold);
    }

    // Sharing to Twitter and visiting the Facebook page give their gold, and the units then show done.
    [Fact]
    public void SharingGivesItsRewardOnce()
    {
        EnterMain();
        Tap("MainSceneManager.OnEventBtn");
        Tap("TwitterShareUnit.OnShareTwitter");
        Assert.Equal("100", Gold);
        Assert.Equal("true", Data.GetData("twitShareComplete", "false"));
        PressOK();
        Tap("PageLandingUnit.OnLandingPage");
        Assert.Equal("200", Gold);
        Assert.True(Logged("Application.OpenURL: https://www.facebook.com/"));
        PressOK();
        Popup<ChargeGoodsPop>().OnClosePopup();
        Frames(10);

        Tap("MainSceneManager.OnEventBtn");
        Assert.True(Popup<TwitterShareUnit>().shareCompleteObj.activeSelf);
        Assert.True(Popup<PageLandingUnit>().completeObj.activeSelf);
    }

    [Fact]
    public void TheFacebookLikePageOpensAfterLogin()
    {
        EnterMain();
        Tap("DV_FacebookMgr.ShowFacebookLikePage:HTTP_ALSAVIO_US");
        Assert.True(Find<DV_FacebookMgr>().IsLoggedIn());
        Tap("DV_FacebookMgr.ShowFacebookLikePage:HTTP_ALSAVIO_US");
        Assert.True(Logged("Application.OpenURL: https://www.facebook.com/samplestudious/"));
    }
}
