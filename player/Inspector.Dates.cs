/*
 * Sets the inspector fields of the date selection scene, the closet and his room: arrays,
 * templates, prefabs, sprite names, default types and tween callbacks. ApplyDates takes one
 * component and picks its case by runtime type. It writes some fields directly and others through
 * the SceneKit helpers by field name. LookGroup and BuildCloset build the closet's boy-look lists
 * and its four tabbed cabinets. SceneDates adds the Scene_SelectDate objects: it lifts the story
 * controller's listeners to the scene root and adds one date select unit per date type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static CommonDefine;

namespace Player
{
    /// <summary>Inspector values of the date selection scene, the closet and his room.</summary>
    public static partial class Inspector
    {
        /// <summary>Shop frames for eCurConsumeType Sell, Wear, Have.</summary>
        private static readonly ShopLookUnit.eFrameSpriteType[] Frames =
        {
            ShopLookUnit.eFrameSpriteType.greenFrame, ShopLookUnit.eFrameSpriteType.pinkFrame, ShopLookUnit.eFrameSpriteType.blueFrame
        };

        /// <summary>
        /// Cases are tested top to bottom and only the first match runs, so a component whose type
        /// fits several cases gets just the first one. The two guarded cases, GoodsContents and
        /// CommonParticleManager, act only while their array is still empty, so an array that
        /// already has entries is kept as it is.
        /// </summary>
        static partial void ApplyDates(Component c)
        {
            switch (c)
            {
                case DateStoryInfoController boys:
                    boys.boyBtnUnit = SceneKit.Template(boys, boys.boyBtnUnit);
                    boys.defaultBoyType = eCharacterType.boy_1;
                    break;
                case DateCharacterInfo boyBtn:
                    SceneKit.Items(boyBtn, "btnArr", 2);
                    SceneKit.Items(boyBtn, "nameLabelArr", 1);
                    break;
                case DateTipBoxController tipBox:
                    // Each header keeps a {0} slot for string.Format. This list and
                    // showBtnTypeList below both hold four entries.
                    tipBox.illustFileNameHeaderArr = new[] { "date_1_{0}", "date_2_{0}", "date_3_{0}", "date_4_{0}" };
                    tipBox.showBtnTypeList = new List<eDateType>
                    {
                        eDateType.NormalDate_1, eDateType.NormalDate_2, eDateType.SpecialDate_1, eDateType.SpecialDate_2
                    };
                    break;
                case DateCoupleLookController coupleLooks:
                    coupleLooks.coupleLookUnit = SceneKit.Template(coupleLooks, coupleLooks.coupleLookUnit);
                    break;
                case DateCoupleLookUnit coupleLook:
                    // Both sprite-name arrays hold three entries.
                    coupleLook.frameSpriteName = new[] { "shop_box2_1", "shop_box2_2", "shop_box2_3" };
                    coupleLook.priceTagSpriteName = new[] { "shop_pricetag2_1", "shop_pricetag2_2", "shop_pricetag2_3" };
                    break;
                case GoodsContents goods when goods.effectObjs.Length == 0:
                    // The top bar's gold change effects, one per eGoodsType (needed by every purchase here).
                    SceneKit.Items(goods, "effectObjs", Enum.GetValues(typeof(eGoodsType)).Length);
                    break;
                case DateShowCharacterController show:
                    show.girlUnit = SceneKit.Template(show, show.girlUnit);
                    break;
                case CommonParticleManager particles when particles.commonParticleArr.Length == 0:
                    // The change-look particles, one per eCommonParticle (played by every look change here).
                    SceneKit.Items(particles, "commonParticleArr", (int)CommonParticleManager.eCommonParticle.MAXCOUNT);
                    break;
                case DatePreviewController preview:
                    preview.dateScriptUnit = SceneKit.Template(preview, preview.dateScriptUnit);
                    // The preview hides its own object when closed and has no previous layer, the
                    // same setup that Layer(preview, null) gives in the rooms part. It starts
                    // inactive.
                    preview.deactiveObj = preview.gameObject;
                    preview.prevLayerObj = null;
                    preview.gameObject.SetActive(false);
                    break;
                case ClothCabinetManager closet:
                    // Both alpha tweens are added disabled, and a UITweener plays when it is
                    // enabled. Their onFinished delegates bind to the closet by method name, so
                    // renaming OnDisappearTweenEnd or OnEndTween on ClothCabinetManager breaks
                    // these bindings without a compile error.
                    var disappear = SceneKit.Add<TweenAlpha>(closet.gameObject, "Disappear");
                    var appear = SceneKit.Add<TweenAlpha>(closet.gameObject, "Appear");
                    disappear.enabled = appear.enabled = false;
                    disappear.onFinished.Add(new EventDelegate(closet, "OnDisappearTweenEnd"));
                    appear.onFinished.Add(new EventDelegate(closet, "OnEndTween"));
                    // The disappear tween sits at index 0 and the appear tween at index 1.
                    closet.selectTweener = new UITweener[] { disappear, appear };
                    BuildCloset(closet.cabinetObj);
                    break;
                case MyLookCabinet myLook:
                    myLook.myLookUnit = SceneKit.Template(myLook, myLook.myLookUnit);
                    break;
                case CoupleLookCabinet coupleCabinet:
                    // Couple looks are bought with gold, while spin-off and special looks are
                    // bought with gotya. Each kind uses its own shop unit type.
                    coupleCabinet.lookGroupUnit = LookGroup<CoupleLookShopUnit>(coupleCabinet, eBoyLookType.CoupleLook, ShopLookUnit.eItemBuyType.gold);
                    break;
                case SpinOffLookCabinet spinOffCabinet:
                    spinOffCabinet.lookGroupUnit = LookGroup<ShopLookUnit>(spinOffCabinet, eBoyLookType.SpinOffLook, ShopLookUnit.eItemBuyType.gotya);
                    break;
                case SpecialLookCabinet specialCabinet:
                    specialCabinet.lookGroupUnit = LookGroup<SpecialLookShopUnit>(specialCabinet, eBoyLookType.SpecialLook, ShopLookUnit.eItemBuyType.gotya);
                    // This reaches the SpecialLookShopUnit prefab that LookGroup has just put in
                    // place, not the template's original unit.
                    specialCabinet.lookGroupUnit.shopLookUnit.menuallyItemIndexArr = new[] { 0, 1 };
                    specialCabinet.girlSpecialLookGroupUnit = SceneKit.Template(specialCabinet, specialCabinet.girlSpecialLookGroupUnit);
                    break;
                case GirlSpecialLookGroupUnit girlGroup:
                    girlGroup.girlSpecialLookShopUnit = SceneKit.Template(girlGroup, girlGroup.girlSpecialLookShopUnit);
                    break;
                case GirlSpecialLookShopUnit girlSpecial:
                    // Both shop unit kinds receive the same static array instance, so changing an
                    // entry through one unit changes it for every unit.
                    girlSpecial.frameSpriteTypeArr = Frames;
                    break;
                case ShopLookUnit shopUnit:
                    shopUnit.frameSpriteTypeArr = Frames;
                    break;
                case CabinetMyLookUnit myLookUnit:
                    myLookUnit.colorArr = new[] { new Color(1f, 0.4f, 0.6f, 1f), Color.black };
                    myLookUnit.packLookType = new[] { eGirlNormalLookType.Premium };
                    break;
                case HisRoomSceneManager room:
                    // His room's popup list holds a single choice popup prefab.
                    room.curScenePopArr = new RPopupController[] { SceneKit.Prefab<ChoiceHisRoomPop>() };
                    room.itemUnit = SceneKit.Template(room, room.itemUnit);
                    break;
                case ChoiceHisRoomPop choice:
                    SceneKit.Items(choice, "selectBtnArr", 2);
                    choice.roomUnit = SceneKit.Template(choice, choice.roomUnit);
                    break;
                case SpinOffItemUnit item:
                    SceneKit.Items(item, "haveStateGroup", 2);
                    item.spinoffAccIndexArr = new[] { 0 };
                    item.canWearAccType = new[] { eBoyLookType.DefaultLook };
                    break;
                case SpinOffStoryManager stories:
                    // One button per spin-off item (a bought item opens the button of its index); the boy has two stories,
                    // so the button past them stays hidden.
                    var units = (SpinOffStoryUnit[])SceneKit.Items(stories, "spinOffStoryUnit", 3);
                    for (int i = 0; i < units.Length; i++)
                    {
                        // m_StoryIndex is set by field name, and unit i gets index i: 0 and 1 for
                        // the two stories, and 2 for the button hidden below.
                        SceneKit.Set(units[i], "m_StoryIndex", i);
                    }
                    units[2].gameObject.SetActive(false);
                    break;
                case SpinOffStoryUnit story:
                    SceneKit.Items(story, "BtnSpriteArr", 2);
                    break;
                case ChangeLookPop changeLook:
                    SceneKit.Items(changeLook, "gridObj", 2);
                    changeLook.girlUnitData = SceneKit.Template(changeLook, changeLook.girlUnitData);
                    break;
            }
        }

        /// <summary>The closet's list of one kind of boy look: a row per boy, with shop units of type T.</summary>
        private static ShopLookGroupUnit LookGroup<T>(LookCabinetController cabinet, eBoyLookType lookType, ShopLookUnit.eItemBuyType buyType)
            where T : ShopLookUnit
        {
            // The group comes from the cabinet's template. Its current shop unit is hidden first
            // and then replaced by a fresh prefab of T. The order matters: once the field holds
            // the new unit, the group no longer refers to the old one, so the old one could not be
            // hidden.
            ShopLookGroupUnit group = SceneKit.Template(cabinet, cabinet.lookGroupUnit);
            group.curBoyLookType = lookType;
            group.showCharacterNameHeader = "shop_{0}";
            group.shopLookUnit.gameObject.SetActive(false);
            T unit = SceneKit.Prefab<T>();
            unit.curBuyType = buyType;
            group.shopLookUnit = unit;
            return group;
        }

        /// <summary>The closet: its tabs and the four cabinets they show, in eTapType order.</summary>
        private static void BuildCloset(GameObject cabinet)
        {
            // Tabs and cabinets share the index i. Tab i gets (eTapType)i and cabinetObjArr[i]
            // holds cabinets[i], so the cabinets list must follow eTapType order. tapUnitArr has
            // four slots to match the four cabinet types.
            var tabs = SceneKit.Add<ClothRoomTapController>(cabinet);
            tabs.defaultTapType = ClothRoomTapController.eTapType.myLook;
            tabs.tipLabel = SceneKit.Add<UILabel>(tabs.gameObject, "tipLabel");
            tabs.tapUnitArr = new ClothRoomTapUnit[4];
            Type[] cabinets = { typeof(MyLookCabinet), typeof(CoupleLookCabinet), typeof(SpinOffLookCabinet), typeof(SpecialLookCabinet) };
            tabs.cabinetObjArr = new GameObject[cabinets.Length];
            for (int i = 0; i < cabinets.Length; i++)
            {
                var tab = SceneKit.Add<ClothRoomTapUnit>(tabs.gameObject, "tap" + i);
                tab.tapType = (ClothRoomTapController.eTapType)i;
                // Tab title colors are white at index 0 and gray at index 1.
                tab.tapTitleColor = new[] { Color.white, Color.gray };
                tabs.tapUnitArr[i] = SceneKit.Fill(tab, 1);
                tabs.cabinetObjArr[i] = SceneKit.Fill(SceneKit.Add(tabs.gameObject, cabinets[i], cabinets[i].Name), 2).gameObject;
            }
        }

        static partial void SceneDates(eScene scene, GameObject root)
        {
            switch (scene)
            {
                case eScene.Scene_SelectDate:
                    // These listen from their own OnEnable (the couple-look slots are built there too), which runs before the
                    // scene controller selects the first boy.
                    DateStoryInfoController boys = root.GetComponent<SelectDateSceneManager>().storyInfoCtrl;
                    var show = SceneKit.Fill(SceneKit.Add(root, typeof(DateShowCharacterController), "DateShowCharacterController"), 2);
                    // The couple-look controller, the tip box read by field name and the new show
                    // controller become scene root objects. SetParent(null) keeps each one's world
                    // position by default.
                    foreach (Component listener in new[] { boys.coupleLookCtrl, (Component)SceneKit.Get(boys, "tipBoxCtrl"), show })
                    {
                        listener.transform.SetParent(null);
                    }
                    var dates = (DateSelectController)SceneKit.Fill(SceneKit.Add(root, typeof(DateSelectController), "DateSelectController"), 2);
                    // Adds one DateSelectUnit for each eDateType value below Undefine, tagged with
                    // its own type. The cast relies on those types running 0, 1, 2 and so on up to
                    // Undefine.
                    for (int i = 0; i < (int)eDateType.Undefine; i++)
                    {
                        var unit = SceneKit.Add<DateSelectUnit>(dates.gameObject, "DateSelectUnit" + i);
                        unit.thisDateType = (eDateType)i;
                        SceneKit.Fill(unit, 1);
                    }
                    break;
            }
        }
    }
}
