using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>
    /// The Unity player's part: starts the game's server stand-in, builds the boot scene, registers the
    /// scene builders and runs frames, printing the game's log. A person's taps are given as arguments,
    /// each "Script.Handler[:arg,arg]" (the handler a button calls); without arguments, a new player's
    /// way from the first start through the prologue to the wait room is tapped.
    /// </summary>
    public static class Program
    {
        private static readonly string[] s_NewPlayer =
        {
            "RSDKManager.onClick_button_acess",
            "RSDKManager.OnAgreementOK",
            "BrandAniController.OnEndAni",
            "LoginManager.OnCheckGuest",
            "LoginManager.OnPlayGuest",
            "IntroSceneManager.OnGoNextScene",
            "BookAdPop.OnClosePopup",
            "CharacterGoodsPop.OnClosePopup",
            "GetEventItemRewardPop.OnClosePopup",
            "GetEventItemRewardPop.OnClosePopup",
            "GetEventItemRewardPop.OnClosePopup",
            "MainSceneManager.OnChangeScene:Scene_WaitRoom",
            "MakeNameManager.OnOKBtn:Kim,Yuna",
            "CommonPop.OnOK",
            "StorySceneManager.OnNextEpisodePageBtn",
            "StorySceneManager.OnNextEpisodePageBtn",
            "StoryPrologueEndObj.OnEndObject",
            "SpecialAttendancePop.OnOkBtn",
            "SpecialAttendPrizePop.OnOk",
            "PackagePop.OnClosePopup",
        };

        public static int Main(string[] args)
        {
            int exceptions = 0;
            Application.logMessageReceived += (text, stack, type) =>
            {
                if (type == LogType.Exception)
                {
                    exceptions++;
                }
            };
            GameServer.Start();
            Scenes.RegisterAll();
            Boot.Build();
            PlayerLoop.RunFrames(60);
            foreach (string tap in args.Length > 0 ? args : s_NewPlayer)
            {
                Tap(tap);
                PlayerLoop.RunFrames(90);
                Console.WriteLine("[Player] scene: " + SceneManager.GetActiveScene().name);
            }
            PlayerLoop.RunFrames(300);
            Application.Quit();
            GameServer.Stop();
            Console.WriteLine("[Player] ended in " + SceneManager.GetActiveScene().name + " with " + exceptions + " exception(s)");
            return exceptions == 0 ? 0 : 1;
        }

        /// <summary>
        /// Calls the handler of an active script, as its button would: "Script.Handler" taps the first of its
        /// type, "Script[n].Handler" the n-th (from 0) in the order the scene holds them. A GameObject
        /// parameter takes the script's own object, as the button passes itself.
        /// </summary>
        public static bool Tap(string tap)
        {
            string[] parts = tap.Split(new[] { ':' }, 2);
            string[] names = parts[0].Split('.');
            string[] args = parts.Length > 1 ? parts[1].Split(',') : new string[0];
            Console.WriteLine("[Player] tap " + tap);
            string[] script = names[0].TrimEnd(']').Split('[');
            int index = script.Length > 1 ? int.Parse(script[1]) : 0;
            Type type = typeof(GameBase).Assembly.GetType(script[0]);
            Object[] found = type == null ? new Object[0] : Object.FindObjectsOfType(type);
            var target = index < found.Length ? found[index] as MonoBehaviour : null;
            if (target == null)
            {
                Console.WriteLine("[Player] nothing to tap: no active " + names[0]);
                return false;
            }
            // An open popup covers the screen: only its own buttons and the back key can be pressed. The offerwall
            // SDK's credit callback (MiriRex) is no touch, so no popup covers it.
            RPopupController top = GameBase.Instance.popupManager.popupRoot.GetComponentsInChildren<RPopupController>()
                .OrderBy(p => p.popupPanel.depth).LastOrDefault();
            if (top != null && !target.transform.IsChildOf(top.transform) && type != typeof(RBackManager) && type != typeof(MiriRex))
            {
                Console.WriteLine("[Player] covered by the popup " + top.name + ": " + parts[0]);
                return false;
            }
            // A purchase is completed by the store alone: of the in-app manager, only the store request is a button.
            if (type == typeof(RInappManager) && names[1] != "InAppPurchase")
            {
                Console.WriteLine("[Player] not a button: " + parts[0]);
                return false;
            }
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Count(p => p.ParameterType != typeof(GameObject)) == args.Length);
            if (method == null)
            {
                Console.WriteLine("[Player] no " + names[1] + " with " + args.Length + " argument(s) on " + script[0]);
                return false;
            }
            int next = 0;
            object[] values = method.GetParameters()
                .Select(p => p.ParameterType == typeof(GameObject) ? target.gameObject
                    : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[next++])
                    : Convert.ChangeType(args[next++], p.ParameterType))
                .ToArray();
            try
            {
                method.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }
}
