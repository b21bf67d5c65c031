using System;
using UnityEngine;
using static CommonDefine;

namespace Player
{
    /// <summary>The inspector values that the scenes and prefabs hold and the code relies on (array sizes, paths, ids).</summary>
    public static class Inspector
    {
        public static void Apply(Component c)
        {
            switch (c)
            {
                case CommonPop pop:
                    SceneKit.Items(pop, "btns", Enum.GetValues(typeof(CommonPop.eBtnType)).Length);
                    break;
                case RPageEffectManager effects:
                    SceneKit.Items(effects, "effectTweener", Enum.GetValues(typeof(RPageEffectManager.eEffectType)).Length);
                    break;
                case CharacterData characters:
                    SceneKit.Set(characters, "m_CharacterInfoFilePath", "JsonDatas/{0}/CharacterInfoData");
                    break;
                case IntroSceneManager intro:
                    SceneKit.Set(intro, "m_NextScene", eScene.Scene_Main);
                    SceneKit.Items(intro, "originSpriteArr", 3);
                    break;
                case LoginManager login:
                    SceneKit.Items(login, "loginPopArr", 4);
                    break;
            }
        }
    }
}
