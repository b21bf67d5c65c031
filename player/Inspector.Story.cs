using System;
using UnityEngine;
using static CommonDefine;

namespace Player
{
    /// <summary>The story scene's inspector values: its managers, the story object and end object prefabs, the covers.</summary>
    public static partial class Inspector
    {
        /// <summary>Prefab types of StoryObjectManager.storyObjUnitArr, in its eAniObjectType order (Elevator .. ScriptIllust).</summary>
        private static readonly Type[] s_StoryObjects =
        {
            typeof(StoryDoorObject), typeof(StoryDoorObject), typeof(StoryObjectUnit), typeof(StoryObjectUnit), typeof(StoryObjectUnit),
            typeof(StoryImageCutObject), typeof(StoryImageCutObject), typeof(StoryIllustObjectUnit), typeof(StoryCompetitionObject),
            typeof(PrologueGroupController), typeof(StoryBoxMentObject), typeof(StoryHeartOpenScreenEffect), typeof(StorySchoolLookWholeBody),
            typeof(StoryBoyIntroduceObject), typeof(StoryPrologueNineteenObject), typeof(StoryBubbleScript), typeof(StoryForceLookBoyObject),
            typeof(StoryPrologueEndObj), typeof(StoryIllustObjectUnit),
        };

        /// <summary>Prefab types of StoryEndObjectManager.endObjArr, in its eEndObj order (spinOff .. ReviewObj).</summary>
        private static readonly Type[] s_EndObjects =
        {
            typeof(StorySpinOffObject), typeof(StoryDateObject), typeof(LikePointUpObject), typeof(StoryEndGotyaTicketPop),
            typeof(StoryEndGetGoldPop), typeof(StoryReviewObject),
        };

        /// <summary>Pages of these types show no line of their own (choices, answers, phone, contests, end objects).</summary>
        private static readonly eStoryObjectType[] s_NoMent =
        {
            eStoryObjectType.Selection, eStoryObjectType.Selection_Date, eStoryObjectType.Answer, eStoryObjectType.Message_Me,
            eStoryObjectType.Message_Friend, eStoryObjectType.Message_Image_Me, eStoryObjectType.Message_Image_Friend,
            eStoryObjectType.Message_Ring_Receive, eStoryObjectType.Message_Ring_Send, eStoryObjectType.Calling_Ring,
            eStoryObjectType.Competition, eStoryObjectType.MentBox, eStoryObjectType.PrologueEndObj, eStoryObjectType.Illust_NoScript,
        };

        /// <summary>Pages of these types hide the speaking character.</summary>
        private static readonly eStoryObjectType[] s_NoCharacter =
        {
            eStoryObjectType.Competition, eStoryObjectType.Illust, eStoryObjectType.Illust_End, eStoryObjectType.Illust_NoScript,
            eStoryObjectType.PrologueEndObj, eStoryObjectType.Prologue, eStoryObjectType.Prologue_Nineteen,
        };

        static partial void ApplyStory(Component c)
        {
            switch (c)
            {
                case StorySceneManager story:
                    SceneKit.Set(story, "m_IsSaveBackScene", false);
                    story.endingSelectPop = SceneKit.Prefab<StoryEndingSelectPop>();
                    break;
                case StoryDataManager data:
                    // An answer page is not a place to resume: the choice before it is asked again.
                    SceneKit.Set(data, "m_DontSaveType", new[] { eStoryObjectType.Answer });
                    break;
                case StoryCoverManager cover:
                    // It reads its settings when enabled, which SetCover must come before.
                    cover.gameObject.SetActive(false);
                    SceneKit.Items(cover, "m_CoverLabelArr", 3);
                    SceneKit.Items(cover, "m_CoverSpriteArr", 2);
                    var covers = new CoverUIInfo[(int)eScriptType.Undefine];
                    for (int i = 0; i < covers.Length; i++)
                    {
                        var type = (eScriptType)i;
                        covers[i] = new CoverUIInfo { scriptType = type, isShowCover = type != eScriptType.Prologue, isShowNumInTitle = type == eScriptType.Episode };
                    }
                    cover.inputUIInfo = covers;
                    break;
                case StoryObjectManager objects:
                    var units = new StoryObjectUnit[s_StoryObjects.Length];
                    for (int i = 0; i < units.Length; i++)
                    {
                        units[i] = (StoryObjectUnit)SceneKit.Prefab(s_StoryObjects[i]);
                    }
                    objects.storyObjUnitArr = units;
                    ((StoryCompetitionObject)units[8]).competitionDissuadePop = SceneKit.Prefab<StoryCompetitionDissuadePop>(1);
                    objects.noMentGroupArr = s_NoMent;
                    objects.characterActiveFalseObjArr = s_NoCharacter;
                    break;
                case StoryEndObjectManager ends:
                    var endUnits = new StoryEndObjectController[s_EndObjects.Length];
                    for (int i = 0; i < endUnits.Length; i++)
                    {
                        endUnits[i] = (StoryEndObjectController)SceneKit.Prefab(s_EndObjects[i]);
                    }
                    ends.endObjArr = endUnits;
                    break;
                case StoryCharacterManager characters:
                    SceneKit.Items(characters, "showTweener", Enum.GetValues(typeof(StoryCharacterManager.eCharacterTransType)).Length - 1);
                    characters.girlUnitData = SceneKit.Prefab<GirlObjectUnit>();
                    // The characters on stage are copies made per page; the scene holds none.
                    Unset(characters, "boyObject");
                    Unset(characters, "girlObject");
                    Unset(characters, "NPCObject");
                    break;
                case StorySelectionManager selections:
                    SceneKit.Template<StorySelectionContents>(selections, "m_SelectionObj");
                    SceneKit.Template<StorySelectionBuyPop>(selections, "m_BuySelectionPop");
                    break;
                case StoryCompetitionObject competition:
                    SceneKit.Items(competition, "labelArr", 2);
                    break;
                case StorySpinOffObject spinOff:
                    // Name and desc, and the English pair shown in their place.
                    SceneKit.Items(spinOff, "labelArr", 2);
                    SceneKit.Items(spinOff, "labelArr_En", 2);
                    break;
                case StoryCompetitionDissuadePop dissuade:
                    SceneKit.Items(dissuade, "boyGridTrans", 2);
                    break;
                case StoryPrologueEndObj prologueEnd:
                    SceneKit.Items(prologueEnd, "showObjArr", 2);
                    break;
                case Dynamic_Line line:
                    if (line.GetComponent<UISprite>() == null)
                    {
                        line.gameObject.AddComponent<UISprite>();
                    }
                    break;
                case GoodsContents goods when goods.effectObjs.Length == 0:
                    // One change effect per currency, in eGoodsType order.
                    SceneKit.Items(goods, "effectObjs", 4);
                    break;
            }
        }

        static partial void SceneStory(eScene scene, GameObject root)
        {
            if (scene == eScene.Scene_Story)
            {
                // The NPC prefab (Resources Prefab/CharacterPrefabs/npc) holds one pose per eOldType.
                NPCObjectUnit npc = Resources.Load<NPCObjectUnit>("Prefab/CharacterPrefabs/" + eCharacterType.npc);
                if (npc.poseArr == null)
                {
                    SceneKit.Fill(npc, 1, false);
                    SceneKit.Items(npc, "poseArr", Enum.GetValues(typeof(eOldType)).Length);
                    npc.thisCharacterType = eCharacterType.npc;
                    npc.resourceBundleName = "npc";
                }
            }
        }

        /// <summary>A blank scene object that the scene does not hold is taken out of play and its field emptied.</summary>
        private static void Unset(Component owner, string field)
        {
            if (SceneKit.Get(owner, field) is Component blank && blank)
            {
                blank.gameObject.SetActive(false);
            }
            SceneKit.Set(owner, field, null);
        }
    }
}
