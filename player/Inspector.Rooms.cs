/*
 * Sets the inspector fields of the gotya scene, the my-room decoration, the album, the record
 * scene and the mini stories. ApplyRooms takes one component and picks its case by runtime type.
 * Several cases wire back navigation through Layer, which makes a layer hide itself and names the
 * layer to show on the way back. GotyaType and GotyaRate map a gotya item manager's class to its
 * item type and draw weight for the rate info. SceneRooms adds the objects of the wait room,
 * record and mini story scenes, and reuses a decoration manager already in the wait room when one
 * exists.
 */
using UnityEngine;
using static CommonDefine;

namespace Player
{
    /// <summary>Inspector values of the gotya scene, the my-room decoration, the album, the record and the mini stories.</summary>
    public static partial class Inspector
    {
        /// <summary>The illustrations a boy's record page shows, by the story type that opens them.</summary>
        private static readonly eScriptType[] s_RecordIllusts =
        {
            eScriptType.NormalDate_1, eScriptType.NormalDate_2, eScriptType.SpecialDate_1, eScriptType.SpecialDate_2, eScriptType.HappyEnding
        };

        static partial void ApplyRooms(Component c)
        {
            switch (c)
            {
                case GotyaSceneManager gotya:
                    // The result controller's item list holds the scene's five item managers in
                    // this order.
                    gotya.gotyaResultCtrl.gotyaItemArr = new GotyaItemController[]
                    {
                        gotya.albumKeyMngr, gotya.decoItemMngr, gotya.inviteTicketMngr, gotya.specialClothMngr, gotya.interiorMngr
                    };
                    break;
                case GotyaItemController item:
                    // Each manager's rate info is derived from its class. For example, a
                    // GotyaDecoItemManager gets DecoItem with the weight "30".
                    SceneKit.Set(item, "gotyaRateInfo", new GotyaRateInfo { gotyaItemType = GotyaType(item), gotyaRate = GotyaRate(item) });
                    break;
                case GotyaResultController result:
                    result.m_EggResultObj = SceneKit.Template(result, result.m_EggResultObj);
                    result.resultItemObj = SceneKit.Template(result, result.resultItemObj);
                    break;
                case EggResultAniController egg:
                    SceneKit.Items(egg, "eggSprite", 3);
                    break;
                case GotyaDailyBonusController bonus:
                    bonus.timerMinute = 30;
                    SceneKit.Items(bonus, "btnStateObjArr", 2);
                    SceneKit.Items(bonus, "gotyaTicketCountLabel", 1);
                    break;
                case MyRoomDecoCabinetManager cabinet:
                    // The deco cabinet gets two select tweens and, unlike the album and record
                    // layers, no deactivation or previous-layer link.
                    SceneKit.Items(cabinet, "selectTweener", 2);
                    cabinet.deactiveObj = null;
                    cabinet.prevLayerObj = null;
                    break;
                case MyRoomItemDecoCabinet items:
                    // The {0} in the data path is a string.Format slot. The interior cabinet's
                    // path below has one too.
                    items.dataFilePath = "JsonDatas/{0}/MyRoomItemDecoValueData";
                    items.itemListUnit = SceneKit.Template(items, items.itemListUnit);
                    break;
                case MyRoomInteriorDecoCabinet interiors:
                    interiors.dataFilePath = "JsonDatas/{0}/MyRoomInteriorDecoValueData";
                    interiors.interiorListUnit = SceneKit.Template(interiors, interiors.interiorListUnit);
                    break;
                case MyRoomDecoListUnit unit:
                    // Four list-unit colors by index: white, gray, gray, white.
                    unit.UIColor = new[] { Color.white, Color.gray, Color.gray, Color.white };
                    break;
                case MyRoomDecoItem roomItems:
                    // itemArr and effectPosArr both get one entry per item type up to MAXCOUNT, so
                    // the same eItemType index fits both arrays.
                    SceneKit.Items(roomItems, "itemArr", (int)MyRoomDecoManager.eItemType.MAXCOUNT);
                    SceneKit.Items(roomItems, "effectPosArr", (int)MyRoomDecoManager.eItemType.MAXCOUNT);
                    break;
                case MyRoomDecoInterior room:
                    // The interior sprites and effect positions are sized the same way, by
                    // eInteriorType up to MAXCOUNT.
                    SceneKit.Items(room, "interiorSpriteArr", (int)MyRoomDecoManager.eInteriorType.MAXCOUNT);
                    SceneKit.Items(room, "effectPosArr", (int)MyRoomDecoManager.eInteriorType.MAXCOUNT);
                    room.soundEffectArr = new[] { "effect_bottom", "effect_wall", "effect_bookshelf", "effect_desk", "effect_bed" };
                    // The bed decoration draws from a new UIAtlas component placed on the interior
                    // object.
                    room.bedDeco.atlas = SceneKit.Add<UIAtlas>(room.gameObject, "InteriorAtlas");
                    break;
                case DecoSlider slider:
                    SceneKit.Items(slider, "decoSlider", 2);
                    slider.nextAlbumOpenAlertPop = SceneKit.Template(slider, slider.nextAlbumOpenAlertPop);
                    break;
                case NextAlbumOpenAlertPop nextAlbum:
                    SceneKit.Items(nextAlbum, "bottomBtnArr", 2);
                    break;
                case AlbumSceneManager album:
                    // Both pages are read by field name. ObjGroup lists the chapter page and then
                    // the story page. The story page goes back to the chapter page, and the
                    // chapter page has nothing to go back to.
                    var chapterPage = (AlbumChapterSelectController)SceneKit.Get(album, "m_ChapterSelectPage");
                    var storyPage = (AlbumStoryController)SceneKit.Get(album, "m_StorySelectPage");
                    album.ObjGroup = new[] { chapterPage.gameObject, storyPage.gameObject };
                    Layer(chapterPage, null);
                    Layer(storyPage, chapterPage);
                    break;
                case AlbumChapterSelectController chapters:
                    chapters.chapterUnit = SceneKit.Template(chapters, chapters.chapterUnit);
                    break;
                case AlbumChapterUnit chapter:
                    chapter.UIColor = new[] { Color.gray, Color.white };
                    break;
                case AlbumStoryController stories:
                    stories.storyBtnUnit = SceneKit.Template(stories, stories.storyBtnUnit);
                    SceneKit.Items(stories, "puzzleCtrl", 2);
                    // Puzzle i gets album type i, so puzzleCtrl[0] is (eAlbumType)0 and
                    // puzzleCtrl[1] is (eAlbumType)1.
                    for (int i = 0; i < stories.puzzleCtrl.Length; i++)
                    {
                        stories.puzzleCtrl[i].albumType = (eAlbumType)i;
                    }
                    break;
                case AlbumPuzzleController puzzle:
                    // Six pieces, where piece i is tagged with character type (eCharacterType)i,
                    // from 0 to 5.
                    var pieces = (AlbumPuzzleUnit[])SceneKit.Items(puzzle, "puzzleUnit", 6);
                    for (int i = 0; i < pieces.Length; i++)
                    {
                        pieces[i]._puzzleCharacterType = (eCharacterType)i;
                    }
                    break;
                case AlbumStoryUnits storyBtn:
                    storyBtn.btnColor = new[] { Color.gray, Color.white };
                    break;
                case FullIllustController fullIllust:
                    // The share value is the string "100". The full illustration hides itself on
                    // back with no previous layer, and it starts inactive.
                    fullIllust.shareValue = "100";
                    Layer(fullIllust, null);
                    fullIllust.gameObject.SetActive(false);
                    break;
                case RecordSceneManager record:
                    // Both record layers start with no previous layer, and the date layer is the
                    // default one shown.
                    record.layerObjArr = new RLayerController[] { record.episodeMng, record.dateMng };
                    record.defaultObjType = RecordSceneManager.eRecordSceneObj.date;
                    Layer(record.episodeMng, null);
                    Layer(record.dateMng, null);
                    break;
                case RecordSelectBoyManager selectBoy:
                    selectBoy.boyBtnUnit = SceneKit.Template(selectBoy, selectBoy.boyBtnUnit);
                    selectBoy.defaultShowBoyType = eCharacterType.boy_1;
                    break;
                case RecordDateBoyBtnUnit boyBtn:
                    SceneKit.Items(boyBtn, "boyNameLabel", 1);
                    break;
                case RecordDateBoyAlbumManager recordAlbum:
                    // Adds one album unit per entry of s_RecordIllusts, five in all. Enum names
                    // are concatenated into the file names, so unit 0 gets illust_lock_0,
                    // illust_NormalDate_1 and NormalDate_1_{0}. Unit 4 gets illust_lock_4,
                    // illust_HappyEnding and HappyEnding_{0}, and is the only unit that shows the
                    // ending button. Renaming an eScriptType member therefore changes these file
                    // names.
                    var illusts = (RecordDateBoyAlbumUnit[])SceneKit.Items(recordAlbum, "albumUnit", s_RecordIllusts.Length);
                    for (int i = 0; i < illusts.Length; i++)
                    {
                        illusts[i].illustType = s_RecordIllusts[i];
                        illusts[i].illustFileName = new[] { "illust_lock_" + i, "illust_" + s_RecordIllusts[i] };
                        illusts[i].fullIllustFileNameHeader = s_RecordIllusts[i] + "_{0}";
                        illusts[i].isShowEndingBtn = s_RecordIllusts[i] == eScriptType.HappyEnding;
                    }
                    break;
                case RecordDateBoyAlbumUnit illust:
                    SceneKit.Items(illust, "illustArr", 2);
                    break;
                case RecordMinicutController minicuts:
                    minicuts.minicutUnit = SceneKit.Template(minicuts, minicuts.minicutUnit, 0);
                    break;
                case MiniStorySceneManager mini:
                    // Two page controllers: page 0 is the wait-room list and page 1 is the story,
                    // which gets a narration unit. The scene's original story page is hidden
                    // before the field is pointed at page 1, because after that the field no
                    // longer reaches the original.
                    var pages = (MiniStoryPageController[])SceneKit.Items(mini, "pageGroupArr", 2, 2);
                    pages[0].pageType = MiniStorySceneManager.ePageType.WaitRoom;
                    pages[1].pageType = MiniStorySceneManager.ePageType.MiniStory;
                    pages[1].narrationUnit = SceneKit.Fill(SceneKit.Add<MiniStoryNarrationUnit>(pages[1].gameObject, "narrationUnit"), 1);
                    mini.miniStoryPageCtrl.gameObject.SetActive(false);
                    // The list is no layer of its own: the story page's back shows it again, the back key from it leaves the scene.
                    pages[0].isDontUseAutoAddLayer = true;
                    Layer(pages[1], pages[0]);
                    mini.miniStoryPageCtrl = pages[1];
                    break;
                case MiniStoryPageController page:
                    // Two speaker units, each keeping its position as curTransIndex: 0 and 1.
                    var speakers = (MiniStoryScriptUnit[])SceneKit.Items(page, "characterUnit", 2);
                    for (int i = 0; i < speakers.Length; i++)
                    {
                        speakers[i].curTransIndex = i;
                    }
                    break;
                case StoryUnitController storyList:
                    storyList.storyUnit = SceneKit.Template(storyList, storyList.storyUnit);
                    break;
                case MiniStoryBtnUnit storyBtnUnit:
                    SceneKit.Items(storyBtnUnit, "spriteArr", 3);
                    break;
            }
        }

        /// <summary>A layer that closes itself and shows the given one on its way back.</summary>
        private static void Layer(RLayerController layer, RLayerController prev)
        {
            // A null prev leaves nothing to show when this layer goes back.
            layer.deactiveObj = layer.gameObject;
            layer.prevLayerObj = prev;
        }

        /// <summary>
        /// Any GotyaItemController that is none of the four named managers counts as DecoInterior.
        /// </summary>
        private static eGotyaItemType GotyaType(GotyaItemController item)
        {
            switch (item)
            {
                case GotyaAlbumKeyManager _:
                    return eGotyaItemType.AlbumKey;
                case GotyaDecoItemManager _:
                    return eGotyaItemType.DecoItem;
                case GotyaInviteTicketManager _:
                    return eGotyaItemType.InviteTicket;
                case GotyaSpecialClothManager _:
                    return eGotyaItemType.SpecialCloth;
                default:
                    return eGotyaItemType.DecoInterior;
            }
        }

        /// <summary>The draw weights: keys and deco items most often, clothes and invite tickets least.</summary>
        private static string GotyaRate(GotyaItemController item)
        {
            // Weights are returned as strings. With one manager of each type they add up to 30 +
            // 30 + 20 + 10 + 10 = 100. InviteTicket and SpecialCloth both fall to the default of
            // 10.
            switch (GotyaType(item))
            {
                case eGotyaItemType.AlbumKey:
                    return "30";
                case eGotyaItemType.DecoItem:
                    return "30";
                case eGotyaItemType.DecoInterior:
                    return "20";
                default:
                    return "10";
            }
        }

        static partial void SceneRooms(eScene scene, GameObject root)
        {
            switch (scene)
            {
                case eScene.Scene_WaitRoom:
                    // Reuses a decoration manager already under the root, even an inactive one. A
                    // new one is added only when none is found.
                    MyRoomDecoManager deco = root.GetComponentInChildren<MyRoomDecoManager>(true)
                        ?? (MyRoomDecoManager)SceneKit.Add(root, typeof(MyRoomDecoManager), "MyRoomDecoManager");
                    // The scene holds it beside the places, ahead of them: its cabinet is shut when the scene starts,
                    // before the my room's start may open it (the album's "go decorate").
                    deco.transform.SetParent(root.transform);
                    deco.transform.SetAsFirstSibling();
                    // !deco.decoCabinetObj is true for a missing or destroyed cabinet. An existing
                    // cabinet is kept, and only its contents are added below.
                    if (!deco.decoCabinetObj)
                    {
                        deco.decoCabinetObj = (MyRoomDecoCabinetManager)SceneKit.Fill(SceneKit.Add(deco.gameObject, typeof(MyRoomDecoCabinetManager), "MyRoomDecoCabinetManager"), 1);
                    }
                    // The item cabinet, the interior cabinet and their tab controller go under the
                    // cabinet's own cabinetObj. The tab list orders them items first and interiors
                    // second.
                    GameObject cabinetObj = deco.decoCabinetObj.cabinetObj;
                    var items = (MyRoomItemDecoCabinet)SceneKit.Fill(SceneKit.Add(cabinetObj, typeof(MyRoomItemDecoCabinet), "MyRoomItemDecoCabinet"), 1);
                    var interiors = (MyRoomInteriorDecoCabinet)SceneKit.Fill(SceneKit.Add(cabinetObj, typeof(MyRoomInteriorDecoCabinet), "MyRoomInteriorDecoCabinet"), 1);
                    var tabs = (MyRoomDecoTapController)SceneKit.Fill(SceneKit.Add(cabinetObj, typeof(MyRoomDecoTapController), "MyRoomDecoTapController"), 1);
                    tabs.cabinetObjArr = new[] { items.gameObject, interiors.gameObject };
                    // The item, interior and show controllers sit on the manager's own object,
                    // beside the cabinet.
                    SceneKit.Fill(SceneKit.Add(deco.gameObject, typeof(MyRoomDecoItem), "MyRoomDecoItem"), 1);
                    SceneKit.Fill(SceneKit.Add(deco.gameObject, typeof(MyRoomDecoInterior), "MyRoomDecoInterior"), 1);
                    SceneKit.Fill(SceneKit.Add(deco.gameObject, typeof(MyRoomShowController), "MyRoomShowController"), 1);
                    break;
                case eScene.Scene_Record:
                    // The boy selection is added first, then the minicut controller. The unit that
                    // the minicut controller holds is filled separately afterwards.
                    SceneKit.Fill(SceneKit.Add(root, typeof(RecordSelectBoyManager), "RecordSelectBoyManager"), 2);
                    var minicuts = (RecordMinicutController)SceneKit.Fill(SceneKit.Add(root, typeof(RecordMinicutController), "RecordMinicutController"), 1);
                    SceneKit.Fill(minicuts.minicutUnit, 1);
                    break;
                case eScene.Scene_MiniStory:
                    var mini = root.GetComponent<MiniStorySceneManager>();
                    // The story list goes under page 0, the page tagged WaitRoom in ApplyRooms.
                    SceneKit.Fill(SceneKit.Add(mini.pageGroupArr[0].gameObject, typeof(StoryUnitController), "StoryUnitController"), 1);
                    break;
            }
        }
    }
}
