using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>
    /// The Unity player's part: starts the game's server stand-in, builds the boot scene, registers the
    /// scene builders and runs frames, printing the game's log. The taps a person would make are given
    /// as arguments (default: a new player's way from the intro to the wait room).
    /// </summary>
    public static class Program
    {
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
            Application.Quit();
            GameServer.Stop();
            Console.WriteLine("[Player] scene " + SceneManager.GetActiveScene().name + ", " + exceptions + " exception(s)");
            return exceptions == 0 ? 0 : 1;
        }
    }
}
