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
            "RSDKManager.OnAgreementOK",
            "LoginManager.OnCheckGuest",
            "LoginManager.OnPlayGuest",
            "IntroSceneManager.OnGoNextScene",
            "MainSceneManager.OnChangeScene:Scene_WaitRoom",
            "MakeNameManager.OnOKBtn:Kim,Yuna",
            "MakeNameManager.OnNameConfirmOK",
            "StorySceneManager.OnNextEpisodePageBtn",
            "StorySceneManager.OnNextEpisodePageBtn",
            "StoryPrologueEndObj.OnEndObject",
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

        /// <summary>Calls the handler of the first active script of that type, as its button would.</summary>
        public static bool Tap(string tap)
        {
            string[] parts = tap.Split(new[] { ':' }, 2);
            string[] names = parts[0].Split('.');
            string[] args = parts.Length > 1 ? parts[1].Split(',') : new string[0];
            Console.WriteLine("[Player] tap " + tap);
            Type type = typeof(GameBase).Assembly.GetType(names[0]);
            var target = type == null ? null : Object.FindObjectOfType(type) as MonoBehaviour;
            if (target == null)
            {
                Console.WriteLine("[Player] nothing to tap: no active " + names[0]);
                return false;
            }
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == names[1] && m.GetParameters().Length == args.Length);
            object[] values = method.GetParameters()
                .Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType))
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
