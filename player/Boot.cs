using System;
using UnityEngine;
using static CommonDefine;

namespace Player
{
    /// <summary>The boot scene, as its prefab holds it: GameBase with its managers, and the singletons the start reaches.</summary>
    public static class Boot
    {
        /// <summary>Singletons that the start finds in the boot scene (Camera.current is null, so none is created on demand).</summary>
        private static readonly Type[] s_Singletons =
        {
            typeof(DV_FacebookMgr), typeof(CloudSaveManager), typeof(TwitterManager), typeof(Day7GlobalVideoAdManager),
            typeof(TimeEventManager), typeof(BecomeAdPlugin), typeof(CouponManager), typeof(CouponID), typeof(SPTwitter), typeof(MiriRex)
        };

        public static GameBase Build()
        {
            SceneKit.BeginScene();
            GameObject root = SceneKit.Root("GameBase");
            var gameBase = (GameBase)SceneKit.Attach(root, typeof(GameBase));
            foreach (Type type in s_Singletons)
            {
                SceneKit.Attach(SceneKit.Add<Transform>(root, type.Name).gameObject, type);
            }
            SceneKit.Fill(gameBase, 3);
            // The inspector's test mode, off unless GAME_TEST_MODE=1 asks for the test tools.
            gameBase.isTestMode = Environment.GetEnvironmentVariable("GAME_TEST_MODE") == "1";
            gameBase.NextScene = eScene.Scene_BrandCover;
            foreach (Component c in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                SceneKit.Fill(c, 1);
            }
            root.SetActive(true);
            return gameBase;
        }
    }
}
