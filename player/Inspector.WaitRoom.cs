/*
 * Fills in the wait room's inspector values as each component is built. ApplyWaitRoom matches the
 * component by runtime type and sets its arrays, templates, colors and sprite names, several of
 * them private fields set by name through SceneKit. The scene manager case wires the two place
 * controllers into the place manager and builds the popup array from s_WaitRoomPopups, whose row
 * order gives the eWaitRoomPopType index. The when guards on the bubble manager and the character
 * units let only unfilled components through, so a second Apply leaves those alone. SceneWaitRoom
 * then adds the scene's extra components under the root.
 */
using System;
using UnityEngine;
using static CommonDefine;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>Inspector values of the wait room: its place tabs, the invited boy, the bubbles and its popups.</summary>
    public static partial class Inspector
    {
        /// <summary>The popups of ScenePopupManager.m_CurScenePopup, in eWaitRoomPopType order; the bool marks a start popup.</summary>
        private static readonly (Type type, bool start)[] s_WaitRoomPopups =
        {
            (typeof(InvitePop_CharacterManager), false),
            (typeof(LikePointCheckPopup), false),
            (typeof(BuyHintPop), false),
            (typeof(SpecialAttendancePop), true),
            (typeof(SpecialAttendPrizePop), true),
            (typeof(ChoiceHisRoomPop), false),
            (typeof(SpecialRewardPop), false),
            (typeof(StoryEndingDissuadePop), false),
            (typeof(DailyAttendancePop), true),
            (typeof(PackagePop), true),
            (typeof(OneWeekEventPop), false),
            (typeof(EveryDayGoldPKPop), true),
            (typeof(InviteTicketPop_CharacterManager), true),
        };

        /// <summary>
        /// Apply calls this after ApplyStart and ApplyStory, so the CharacterData case here runs on
        /// a component that ApplyStart has already given its info file path.
        /// </summary>
        static partial void ApplyWaitRoom(Component c)
        {
            switch (c)
            {
                case WaitRoomSceneManager room:
                    room.endingAlertToast = SceneKit.Template(room, room.endingAlertToast);
                    // The place objects go in as MyRoom and then OutSide, the same order the
                    // WaitPlaceManager case gives its two toggles, and both start inactive.
                    SceneKit.Set(room.waitRoomManager, "m_WaitPlaceObjs", new WaitPlaceController[] { room.myRoomContents, room.outSideContents });
                    room.myRoomContents.placeType = WaitPlaceManager.eWaitPlaceType.MyRoom;
                    room.outSideContents.placeType = WaitPlaceManager.eWaitPlaceType.OutSide;
                    room.myRoomContents.gameObject.SetActive(false);
                    room.outSideContents.gameObject.SetActive(false);
                    // There is one slot per table row, and slot i takes the popup named after
                    // eWaitRoomPopType value i.
                    room.scenePopMng.m_CurScenePopup = new RPopupController[s_WaitRoomPopups.Length];
                    for (int i = 0; i < s_WaitRoomPopups.Length; i++)
                    {
                        RPopupController popup = WaitRoomPopup(s_WaitRoomPopups[i].type, (WaitRoomSceneManager.eWaitRoomPopType)i);
                        // The OR keeps a start flag the prefab already has, so the table can add
                        // the flag but never clear it; a row marked false leaves the popup's own
                        // value.
                        popup.isStartPopup |= s_WaitRoomPopups[i].start;
                        room.scenePopMng.m_CurScenePopup[i] = popup;
                    }
                    break;
                case WaitPlaceManager places:
                    // Toggle 0 selects MyRoom and toggle 1 selects OutSide, matching the order of
                    // m_WaitPlaceObjs.
                    var toggles = (TapToggleController[])SceneKit.Items(places, "toggleObjs", 2);
                    toggles[0].waitPlaceType = WaitPlaceManager.eWaitPlaceType.MyRoom;
                    toggles[1].waitPlaceType = WaitPlaceManager.eWaitPlaceType.OutSide;
                    break;
                case InviteBoyManager invite:
                    invite.girlUnit = SceneKit.Template(invite, invite.girlUnit);
                    invite.girlPosX = new[] { 0f, -150f };
                    break;
                case MyRoomContents myRoom:
                    myRoom.girlUnit = SceneKit.Template(myRoom, myRoom.girlUnit);
                    break;
                case MyRoomCheckToastAlert toasts:
                    toasts.goldToastPop = SceneKit.Template(toasts, toasts.goldToastPop);
                    break;
                // The guard passes only while both bubble fields hold the same value, such as both
                // null or one shared object. The new BoyBubble then makes them differ, so applying
                // again adds no second bubble.
                case MentBubbleManager bubbles when SceneKit.Get(bubbles, "m_BoyBubbleContents") == SceneKit.Get(bubbles, "m_GirlBubbleContents"):
                    // Each speaker has a bubble of its own.
                    SceneKit.Set(bubbles, "m_BoyBubbleContents", SceneKit.Fill(SceneKit.Add<MentBubbleContents>(bubbles.gameObject, "BoyBubble"), 1));
                    break;
                case MentBubbleContents bubble:
                    // The label sits in the bubble and types itself out; its end calls the bubble back.
                    var label = (UILabel)SceneKit.Get(bubble, "m_MentLabel");
                    label.transform.SetParent(((GameObject)SceneKit.Get(bubble, "m_CurObjRoot")).transform);
                    // DestroyImmediate removes the object within this call, before the new
                    // TypewriterEffect is added to the label itself.
                    Object.DestroyImmediate(((Component)SceneKit.Get(bubble, "m_TypeWriterEffect")).gameObject);
                    var typewriter = label.gameObject.AddComponent<TypewriterEffect>();
                    typewriter.onFinished.Add(new EventDelegate(bubble, "OnEndTypeWritterEffect"));
                    SceneKit.Set(bubble, "m_TypeWriterEffect", typewriter);
                    SceneKit.Items(bubble, "m_BubbleTween", 1);
                    break;
                case DailyMissionPop mission:
                    SceneKit.Items(mission, "stateBtnArr", 3);
                    break;
                case SpecialAttendancePop attendance:
                    attendance.attendUnit = SceneKit.Template(attendance, attendance.attendUnit);
                    break;
                case SpecialAttendanceUnit day:
                    day.UIColor = new[] { Color.gray, Color.white, Color.gray, Color.white };
                    break;
                case SpecialRewardPop reward:
                    reward.missionUnit = SceneKit.Template(reward, reward.missionUnit);
                    break;
                case SpecialRewardMissionUnit mission:
                    mission.completeStateSpriteName = new[] { "mission_state_1", "mission_state_2" };
                    mission.goldStateSpriteName = new[] { "mission_gold_1", "mission_gold_2" };
                    break;
                case InvitePop_CharacterManager invitePop:
                    SceneKit.Template<InvitePopupContents>(invitePop, "m_ContentsPrefab");
                    // This gives six rows from WaitRoomBoys, one for each eCharacterType value
                    // from 0 to 5.
                    SceneKit.Set(invitePop, "m_InviteBoyInfo", WaitRoomBoys<InvitePop_CharacterManager.InviteBoyInfo>());
                    break;
                case InviteTicketPop_CharacterManager ticketPop:
                    SceneKit.Template<InviteTicketPopupContents>(ticketPop, "m_ContentsPrefab");
                    SceneKit.Set(ticketPop, "m_InviteBoyInfo", WaitRoomBoys<InviteTicketPop_CharacterManager.InviteBoyInfo>());
                    break;
                case InvitePopupContents inviteUnit:
                    SceneKit.Items(inviteUnit, "m_Btns", 3);
                    break;
                case InviteTicketPopupContents ticketUnit:
                    SceneKit.Items(ticketUnit, "m_Btns", 3);
                    break;
                case LikePointCheckPopup likePop:
                    likePop.boyUnit = SceneKit.Template(likePop, likePop.boyUnit);
                    break;
                case LikePointCheckUnit likeUnit:
                    likeUnit.typeColorArr = new[] { Color.gray, Color.black, Color.gray, Color.black };
                    break;
                case BuyHintPop hintPop:
                    // The hint shop: one unit per boy.
                    SceneKit.Items(hintPop, "hintUnits", 6);
                    break;
                case BuyHintUnit hintUnit:
                    SceneKit.Items(hintUnit, "haveStateObj", 2);
                    break;
                // This runs only while the boy list is null or empty. Boy i gets the
                // eCharacterType with value i, a bundle name of character_ plus that enum name,
                // and an object name of BoyObjectUnit_ plus the same name.
                case CharacterData characters when characters.boyObjectUnitList == null || characters.boyObjectUnitList.Length == 0:
                    characters.boyObjectUnitList = new BoyObjectUnit[6];
                    for (int i = 0; i < 6; i++)
                    {
                        BoyObjectUnit boy = SceneKit.Prefab<BoyObjectUnit>();
                        boy.thisCharacterType = (eCharacterType)i;
                        boy.resourceBundleName = "character_" + (eCharacterType)i;
                        boy.gameObject.name = "BoyObjectUnit_" + (eCharacterType)i;
                        characters.boyObjectUnitList[i] = boy;
                    }
                    break;
                case BoyObjectUnit boyUnit when boyUnit.boyPoseUnitList == null || boyUnit.boyPoseUnitList.Length == 0:
                    // There is one pose per eBoyPoseType value below Undefine, and pose i gets
                    // type i, so the list is indexed by pose type. faceSprite gets the same count.
                    var poses = (BoyPoseUnit[])SceneKit.Items(boyUnit, "boyPoseUnitList", (int)eBoyPoseType.Undefine);
                    for (int i = 0; i < poses.Length; i++)
                    {
                        poses[i].thisPoseType = (eBoyPoseType)i;
                    }
                    SceneKit.Items(boyUnit, "faceSprite", (int)eBoyPoseType.Undefine);
                    SceneKit.Items(boyUnit, "oldGroupObjArr", 2);
                    break;
                // This fills only a girl whose girlPartArr is null or empty; a girl that already
                // has parts keeps all of its arrays.
                case GirlObjectUnit girl when girl.girlPartArr == null || girl.girlPartArr.Length == 0:
                    SceneKit.Items(girl, "oldTypeObjectArr", 2);
                    SceneKit.Items(girl, "girlPartArr", 13);
                    SceneKit.Items(girl, "lookGroupArr", 2);
                    SceneKit.Items(girl, "partsPoseType", 2);
                    SceneKit.Items(girl, "coupleObject", (int)GirlObjectUnit.eCoupleObj.MAXCOUNT);
                    girl.setItemTypeArr = new[] { eGirlLookType.CoupleLook, eGirlLookType.SpecialLook };
                    girl.couplePoseTypeArr = new[] { eCouplePoseType.Normal, eCouplePoseType.ShoulderCouple };
                    girl.thisCharacterType = eCharacterType.girl;
                    girl.resourceBundleName = "character_girl";
                    break;
            }
        }

        static partial void SceneWaitRoom(eScene scene, GameObject root)
        {
            // Every other scene returns at once.
            if (scene != eScene.Scene_WaitRoom)
            {
                return;
            }
            foreach (Type type in new[] { typeof(MentBubbleManager), typeof(WaitRoomDailyMissionChecker), typeof(AttractionObjectController) })
            {
                // Each of the three is added to the root under an object named after its type and
                // then passed to SceneKit.Fill with 2.
                SceneKit.Fill(SceneKit.Add(root, type, type.Name), 2);
            }
            // The mini story button's new mark, in the my room: it checks each time the room opens.
            SceneKit.Fill(SceneKit.Add<MyRoomNewMiniStoryChecker>(root.GetComponent<WaitRoomSceneManager>().myRoomContents.gameObject), 2);
        }

        private static RPopupController WaitRoomPopup(Type type, WaitRoomSceneManager.eWaitRoomPopType pop)
        {
            RPopupController popup = (RPopupController)SceneKit.Prefab(type);
            // The popup's object takes the name of its row's eWaitRoomPopType value.
            popup.gameObject.name = pop.ToString();
            return popup;
        }

        /// <summary>The six boys of an invite popup (its InviteBoyInfo rows), in eCharacterType order.</summary>
        private static T[] WaitRoomBoys<T>() where T : new()
        {
            // T needs a parameterless constructor. boyType and spriteName are set by name, so both
            // InviteBoyInfo types rely on fields with these names. Row i gets eCharacterType value
            // i and the sprite invite_ plus that enum name.
            var infos = new T[6];
            for (int i = 0; i < 6; i++)
            {
                infos[i] = new T();
                SceneKit.Set(infos[i], "boyType", (eCharacterType)i);
                SceneKit.Set(infos[i], "spriteName", "invite_" + (eCharacterType)i);
            }
            return infos;
        }
    }
}
