using System;
using UnityEngine;
using static CommonDefine;

namespace Player
{
    /// <summary>The inspector values that the scenes and prefabs hold and the code relies on (array sizes, paths, ids).</summary>
    public static partial class Inspector
    {
        /// <summary>Values for a component just built; each part of the game adds its own in Inspector.*.cs.</summary>
        public static void Apply(Component c)
        {
            ApplyStart(c);
            ApplyStory(c);
            ApplyWaitRoom(c);
            ApplyDates(c);
            ApplyRooms(c);
            ApplyShop(c);
        }

        /// <summary>Objects a scene holds beside its controller, added before the scene is activated.</summary>
        public static void Scene(eScene scene, GameObject root)
        {
            SceneStory(scene, root);
            SceneWaitRoom(scene, root);
            SceneDates(scene, root);
            SceneRooms(scene, root);
            SceneShop(scene, root);
        }

        static partial void ApplyStory(Component c);
        static partial void ApplyWaitRoom(Component c);
        static partial void ApplyDates(Component c);
        static partial void ApplyRooms(Component c);
        static partial void ApplyShop(Component c);
        static partial void SceneStory(eScene scene, GameObject root);
        static partial void SceneWaitRoom(eScene scene, GameObject root);
        static partial void SceneDates(eScene scene, GameObject root);
        static partial void SceneRooms(eScene scene, GameObject root);
        static partial void SceneShop(eScene scene, GameObject root);

        private static void ApplyStart(Component c)
        {
            switch (c)
            {
                case CommonPop pop:
                    SceneKit.Items(pop, "btns", Enum.GetValues(typeof(CommonPop.eBtnType)).Length);
                    break;
                case RPageEffectManager effects:
                    SceneKit.Items(effects, "effectTweener", Enum.GetValues(typeof(RPageEffectManager.eEffectType)).Length);
                    break;
                case GameBase gameBase:
                    // The test tools sit in the boot prefab's test popup, shown only in test mode.
                    SceneKit.Attach(gameBase.testPop, typeof(TestPopup));
                    SceneKit.Attach(gameBase.testPop, typeof(Global_Cheat));
                    SceneKit.Attach(gameBase.testPop, typeof(TestScene));
                    // One popup root: the popup manager opens each popup where GameBase counts them.
                    gameBase.popupManager.popupRoot = gameBase.popupRoot;
                    break;
                case CharacterData characters:
                    SceneKit.Set(characters, "m_CharacterInfoFilePath", "JsonDatas/{0}/CharacterInfoData");
                    break;
                case BrandCoverSceneManager brand:
                    // The brand cover is no step to go back to.
                    SceneKit.Set(brand, "m_NextScene", eScene.Scene_Intro);
                    SceneKit.Set(brand, "m_IsSaveBackScene", false);
                    break;
                case IntroSceneManager intro:
                    SceneKit.Set(intro, "m_NextScene", eScene.Scene_Main);
                    SceneKit.Items(intro, "originSpriteArr", 3);
                    break;
                case LoginManager login:
                    // Its popups in eLoginPopType order, each with its script.
                    login.loginPopArr = Array.ConvertAll(new[] { typeof(OpenSaveDataPop), typeof(GuestOpenDataPop), typeof(LoginPop), typeof(GuestLoginPop) },
                        t => SceneKit.Fill(SceneKit.Add(login.gameObject, t, t.Name), 1).gameObject);
                    break;
                case LoginPop loginPop:
                    SceneKit.Items(loginPop, "cloudBtns", 2);
                    break;
                case SettingPopup setting:
                    setting.popupSize = new Vector2[Enum.GetValues(typeof(eLoginType)).Length];
                    // The provision page that the permission screen's link opens, in English.
                    setting.personalInfoURL = "http://admin.becomead.com/provision/provision.php?lang=en";
                    SceneKit.Items(setting, "volumeSlider", 2);
                    SceneKit.Fill((SettingNameChanger)SceneKit.Attach(setting.m_ChangeName_En, typeof(SettingNameChanger)), 1);
                    break;
                case SettingToggleManager toggles:
                    SceneKit.Items(toggles, "toggleUnitArr", 2);
                    break;
            }
        }
    }
}
