using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static CommonDefine;

namespace Player
{
    /// <summary>A builder for each scene the game loads by name: its controller and the objects its code reaches.</summary>
    public static class Scenes
    {
        /// <summary>
        /// Only scenes listed here get a builder. Build throws for any other eScene, since it looks
        /// the controller up by key.
        /// </summary>
        private static readonly Dictionary<eScene, Type> s_Controllers = new Dictionary<eScene, Type>
        {
            { eScene.Scene_Intro, typeof(IntroSceneManager) },
            { eScene.Scene_Main, typeof(MainSceneManager) },
            { eScene.Scene_ResourceDown, typeof(ResourceDownSceneManager) },
            { eScene.Scene_Prologue, typeof(PrologueSceneManager) },
            { eScene.Scene_Story, typeof(StorySceneManager) },
            { eScene.Scene_WaitRoom, typeof(WaitRoomSceneManager) },
            { eScene.Scene_SelectDate, typeof(SelectDateSceneManager) },
            { eScene.Scene_HisRoom, typeof(HisRoomSceneManager) },
            { eScene.Scene_Gotya, typeof(GotyaSceneManager) },
            { eScene.Scene_Album, typeof(AlbumSceneManager) },
            { eScene.Scene_Record, typeof(RecordSceneManager) },
            { eScene.Scene_MiniStory, typeof(MiniStorySceneManager) },
            { eScene.Scene_BrandCover, typeof(BrandCoverSceneManager) },
        };

        /// <summary>Scripts a scene holds that its controller does not reference.</summary>
        private static readonly Dictionary<eScene, Type[]> s_Extras = new Dictionary<eScene, Type[]>
        {
            { eScene.Scene_Intro, new[] { typeof(Intro_Global) } },
            { eScene.Scene_Main, new[] { typeof(MainScene_Global) } },
            { eScene.Scene_ResourceDown, new[] { typeof(BundleManager), typeof(ResourceDown_Global) } },
            { eScene.Scene_BrandCover, new[] { typeof(BrandAniController) } },
        };

        public static void RegisterAll()
        {
            // Builders are registered under the enum name, the name the game loads the scene by.
            foreach (eScene scene in Enum.GetValues(typeof(eScene)))
            {
                if (s_Controllers.ContainsKey(scene))
                {
                    // Each builder keeps the scene it was made for.
                    eScene s = scene;
                    SceneManager.AddSceneBuilder(s.ToString(), () => Build(s));
                }
            }
        }

        public static RSceneController Build(eScene scene)
        {
            SceneKit.BeginScene();
            GameObject root = SceneKit.Root(scene.ToString());
            var controller = (RSceneController)SceneKit.Attach(root, s_Controllers[scene]);
            SceneKit.Set(controller, "m_CurScene", scene);
            SceneKit.Fill(controller, 3);
            if (s_Extras.TryGetValue(scene, out Type[] extras))
            {
                foreach (Type type in extras)
                {
                    SceneKit.Fill(SceneKit.Add(root, type, type.Name), 2);
                }
            }
            Inspector.Scene(scene, root);
            // The root is turned on last, after every inspector value is set, so scripts that read
            // their settings on enable see them.
            root.SetActive(true);
            return controller;
        }
    }
}
