/*
 * Sets the shop's inspector fields: the in-app IDs of the packages, the reward and induce popups,
 * the tab layout of the charge and package popups, and the main scene's coupon listener and popup
 * list. ApplyShop takes one component and picks its case by runtime type. The charge and package
 * popups are built by BuildChargePop and BuildPackagePop, which add and fill each tab's units. The
 * two constants give a single ID to every component that sells or times the same package.
 * SceneShop adds the main scene's coupon manager and popup list.
 */
using System;
using UnityEngine;
using static CommonDefine;

namespace Player
{
    /// <summary>
    /// The shop's inspector values: the charge popup and its tabs (gold, gotya, packages, event page with
    /// the free-charge and share units), the package popup's tabs and units, the reward popups, the coupon
    /// listener and the ad popups of the main scene, and the time-event listener beside GameBase.
    /// </summary>
    public static partial class Inspector
    {
        /// <summary>
        /// PK_EverydayGold and EveryDayGoldPKPop both take this ID, so they refer to the same
        /// package.
        /// </summary>
        private const string EVERY_GOLD_ID = "ilzzin2_pk_glo_everygold";
        /// <summary>
        /// The limited unit, the limited pack and the event timer all take this ID, which keeps the
        /// three on the same package.
        /// </summary>
        private const string LIMITED_GOLD_ID = "pk_limited_gold";

        static partial void ApplyShop(Component c)
        {
            switch (c)
            {
                case RGoodsManager goods:
                    // The charge popup is built on the template that the manager's goodsPop field
                    // holds.
                    BuildChargePop(SceneKit.Template<ChargeGoodsPop>(goods, "goodsPop"));
                    break;
                case GoodsData data:
                    SceneKit.Template<ItemRewardPop>(data, "rewardPop");
                    SceneKit.Template<GetEventItemRewardPop>(data, "basicRewardPop");
                    break;
                case RInappManager inapp:
                    SceneKit.Template<ItemRewardPop>(inapp, "rewardPop");
                    break;
                case MainSceneManager main:
                    SceneKit.Template<CouponPop>(main, "couponPop");
                    SceneKit.Set(main, "bannerEventURL", "https://www.example.com/event");
                    // The naming panel lies under its root, which hides it for a named player.
                    main.makeNameObj.transform.SetParent(main.makeNameRoot.transform);
                    break;
                case PrevADPop prevAd:
                    prevAd.rewardKey = "prevADReward";
                    break;
                case CharacterGoodsPop goods:
                    // The textures, URLs, title keys and index sprites each hold two entries. The
                    // textures are new 4×4 Texture2D objects.
                    goods.goodsSpriteArr = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
                    goods.adURLArr = new[] { "https://www.example.com/goods1", "https://www.example.com/goods2" };
                    goods.adTitleKeyArr = new[] { "GOODS_AD_TITLE_1", "GOODS_AD_TITLE_2" };
                    SceneKit.Items(goods, "indexSpriteArr", 2);
                    break;
                case ChargeTapUnit tap:
                    SceneKit.Items(tap, "activeTypeObj", 2);
                    break;
                case PKSelectTapUnit selectTap:
                    SceneKit.Items(selectTap, "activeTypeObj", 2);
                    break;
                case ChargeGoldTap goldTap:
                    SceneKit.Template<ChargeGoldUnit>(goldTap, "goldUnit");
                    break;
                case ChargeGotyaTap gotyaTap:
                    SceneKit.Template<ChargeGotyaUnit>(gotyaTap, "gotyaUnit");
                    break;
                case ChargeGotyaUnit gotyaUnit:
                    // The gotya unit's popup link is cleared here, while the gotya tab receives
                    // the popup in BuildChargePop.
                    SceneKit.Set(gotyaUnit, "m_ChargeGoodsPop", null);
                    SceneKit.Template<GetEventItemRewardPop>(gotyaUnit, "rewardPop");
                    break;
                case PK_RabbitSet rabbit:
                    rabbit.inAppID = "pk_rabbit_set";
                    // One buy-state object per eItemBuyState value up to MAXCOUNT, the same sizing
                    // used for the everyday gold package below.
                    SceneKit.Items(rabbit, "buyStateOBj", (int)PK_RabbitSet.eItemBuyState.MAXCOUNT);
                    break;
                case PK_EverydayGold everyGold:
                    everyGold.inAppID = EVERY_GOLD_ID;
                    SceneKit.Items(everyGold, "buyStateOBj", (int)PK_EverydayGold.eItemBuyState.MAXCOUNT);
                    break;
                case PK_AlbumKey albumKey:
                    albumKey.inAppID = "pk_album_key";
                    break;
                case PK_GotyaTicket gotyaTicket:
                    gotyaTicket.inAppID = "pk_gotya_ticket";
                    break;
                case PKBoyTicketUnit boyTicket:
                    boyTicket.inAppID = "pk_boy_ticket";
                    break;
                case PKLimitedDayGoldUnit limitedGold:
                    limitedGold.inAppID = LIMITED_GOLD_ID;
                    break;
                case ChargePopLimitedGoldPack limitedPack:
                    limitedPack.INAPP_KEY = LIMITED_GOLD_ID;
                    break;
                case EventTimerCheck timer:
                    SceneKit.Set(timer, "INAPP_KEY", LIMITED_GOLD_ID);
                    timer.timeInfoLabelLocalizeKey = "PK_LIMITED_TIME";
                    // The timer names its own object as curObj.
                    timer.curObj = timer.gameObject;
                    break;
                case EveryDayGoldPKPop everyGoldPop:
                    everyGoldPop.inappID = EVERY_GOLD_ID;
                    break;
                case OneWeekEventPop oneWeek:
                    oneWeek.inappKey = "pk_one_week";
                    break;
                case PackagePop package:
                    BuildPackagePop(package);
                    break;
                case TwitterShareUnit share:
                    share.rewardValue = 100;
                    break;
                case PageLandingUnit landing:
                    landing.rewardKey = "fbLikePageReward";
                    landing.rewardValue = "100";
                    landing.LandingURL_EN = "https://www.facebook.com/example.page";
                    landing.LandingURL_TW = landing.LandingURL_EN;
                    break;
                case GameBase gameBase:
                    // The time-event listener lives beside GameBase, subscribed before the main scene asks for events.
                    if (gameBase.GetComponentInChildren<TimeEventCheckManager>(true) == null)
                    {
                        // The search includes inactive children, so a listener that is already
                        // present is not added a second time.
                        SceneKit.Add(gameBase.gameObject, typeof(TimeEventCheckManager), "TimeEventCheckManager");
                    }
                    break;
                case TimeEventCheckManager timeEvents:
                    SceneKit.Template<GetEventItemRewardPop>(timeEvents, "rewardPop");
                    break;
            }
        }

        static partial void SceneShop(eScene scene, GameObject root)
        {
            if (scene == eScene.Scene_Main)
            {
                // The coupon manager is added first, then the popup list is set on the main
                // scene's popup manager.
                SceneKit.Fill(SceneKit.Add(root, typeof(CheckCouponManager), "CheckCouponManager"), 2);
                // The main scene's popup list: the previous-ad popup first (eMainPop order), then the start popups of the ads.
                RPopupController[] popups = { SceneKit.Prefab<PrevADPop>(), SceneKit.Prefab<BookAdPop>(), SceneKit.Prefab<CharacterGoodsPop>() };
                // Only the two ad popups are marked as start popups; the previous-ad popup is not.
                popups[1].isStartPopup = popups[2].isStartPopup = true;
                root.GetComponent<MainSceneManager>().popupMng.m_CurScenePopup = popups;
            }
        }

        /// <summary>The charge popup prefab: a tab button and a tab group per eChargeType, in enum order.</summary>
        private static void BuildChargePop(ChargeGoodsPop pop)
        {
            // n counts the eChargeType names, and i serves as both the array index and the enum
            // value. The enum must therefore run from 0 to n-1 without gaps. Every tab group
            // starts hidden and its tab uses the common group.
            int n = Enum.GetValues(typeof(eChargeType)).Length;
            Array taps = SceneKit.Items(pop, "tapUnit", n);
            SceneKit.Items(pop, "tapGroupArr", n);
            for (int i = 0; i < n; i++)
            {
                var tap = (ChargeTapUnit)taps.GetValue(i);
                tap.chargeType = (eChargeType)i;
                tap.isUseCommonGroup = true;
                pop.tapGroupArr[i].SetActive(false);
            }
            // Each content group is found by casting its eChargeType to an index. For example,
            // tapGroupArr[(int)eChargeType.gold] receives ChargeGoldTap.
            GameObject gold = pop.tapGroupArr[(int)eChargeType.gold];
            SceneKit.Fill(SceneKit.Add(gold, typeof(ChargeGoldTap), "ChargeGoldTap"), 2, false);
            GameObject gotya = pop.tapGroupArr[(int)eChargeType.gotya];
            // The gotya tab gets its popup link before Fill runs on it.
            var gotyaTap = (ChargeGotyaTap)SceneKit.Add(gotya, typeof(ChargeGotyaTap), "ChargeGotyaTap");
            gotyaTap.m_ChargeGoodsPop = pop;
            SceneKit.Fill(gotyaTap, 2, false);
            GameObject package = pop.tapGroupArr[(int)eChargeType.package];
            SceneKit.Add(package, typeof(ChargePKGroup), "ChargePKGroup");
            // The package tab here and the package popup's story and gotya tabs carry the same
            // four package types. ApplyShop gives each of them its own inApp ID.
            foreach (Type unit in new[] { typeof(PK_RabbitSet), typeof(PK_AlbumKey), typeof(PK_GotyaTicket), typeof(PKBoyTicketUnit) })
            {
                SceneKit.Fill(SceneKit.Add(package, unit, unit.Name), 1, false);
            }
            GameObject eventPage = pop.tapGroupArr[(int)eChargeType.eventPage];
            foreach (Type unit in new[] { typeof(EverydayGoldEvent), typeof(PK_EverydayGold), typeof(ChargePopLimitedGoldPack), typeof(PKLimitedDayGoldUnit) })
            {
                SceneKit.Fill(SceneKit.Add(eventPage, unit, unit.Name), 1, false);
            }
            // The free-charge group beside the tabs: the share units with their one-time gold.
            SceneKit.Fill(SceneKit.Add(pop.commonGroup, typeof(TwitterShareUnit), "TwitterShareUnit"), 1, false);
            SceneKit.Fill(SceneKit.Add(pop.commonGroup, typeof(PageLandingUnit), "PageLandingUnit"), 1, false);
            SceneKit.Template<ChargeInducePop>(pop, "chargeInducePop");
        }

        /// <summary>The package popup: limited, story and gotya tabs with their units; the limited tab ends itself.</summary>
        private static void BuildPackagePop(PackagePop pop)
        {
            // Select tab i gets tap type i, and only tab 0 has isStartPop set.
            int n = (int)PackagePop.eTapGroup.MAXCOUNT;
            Array selects = SceneKit.Items(pop, "selectTapGroup", n);
            SceneKit.Items(pop, "tapGroup", n);
            for (int i = 0; i < n; i++)
            {
                var select = (PKSelectTapUnit)selects.GetValue(i);
                select.tapType = (PackagePop.eTapGroup)i;
                select.isStartPop = i == 0;
            }
            GameObject limited = pop.tapGroup[(int)PackagePop.eTapGroup.LimitedTap];
            GameObject limitedUnit = SceneKit.Fill(SceneKit.Add(limited, typeof(PKLimitedDayGoldUnit), "PKLimitedDayGoldUnit"), 1, false).gameObject;
            // The timer shares the limited unit's object. Its end call names OnEndLimitedEvent on
            // the package popup's object, so the string must match that method's name.
            var timer = (EventTimerCheck)limitedUnit.AddComponent(typeof(EventTimerCheck));
            timer.eventEndCallObj = pop.gameObject;
            timer.eventEndCallFunc = "OnEndLimitedEvent";
            SceneKit.Fill(timer, 1, false);
            // The story tab holds the rabbit set and the album key, and the gotya tab holds the
            // gotya ticket and the boy ticket.
            GameObject story = pop.tapGroup[(int)PackagePop.eTapGroup.StoryTap];
            SceneKit.Fill(SceneKit.Add(story, typeof(PK_RabbitSet), "PK_RabbitSet"), 1, false);
            SceneKit.Fill(SceneKit.Add(story, typeof(PK_AlbumKey), "PK_AlbumKey"), 1, false);
            GameObject gotya = pop.tapGroup[(int)PackagePop.eTapGroup.GotyaTap];
            SceneKit.Fill(SceneKit.Add(gotya, typeof(PK_GotyaTicket), "PK_GotyaTicket"), 1, false);
            SceneKit.Fill(SceneKit.Add(gotya, typeof(PKBoyTicketUnit), "PKBoyTicketUnit"), 1, false);
        }
    }
}
