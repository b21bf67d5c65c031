// Stand-in for the Unity engine: SceneManager. A scene is built by the builder that the host registered
// under its name; loading drops the objects that were not kept with DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public partial struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static partial class SceneManager
    {
        private static readonly List<KeyValuePair<string, Action>> s_Builders = new List<KeyValuePair<string, Action>>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> s_Pending = new List<KeyValuePair<string, AsyncOperation>>();
        private static Scene s_Active = new Scene { name = string.Empty, buildIndex = -1 };

        /// <summary>Registers the code that builds the scene of this name (what Unity reads from the scene file).</summary>
        public static void AddSceneBuilder(string sceneName, Action build)
        {
            s_Builders.RemoveAll(b => b.Key == sceneName);
            s_Builders.Add(new KeyValuePair<string, Action>(sceneName, build));
        }

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The build index is the builder's registration position here, not a build-settings
            // index.
            int index = s_Builders.FindIndex(b => b.Key == sceneName);
            if (index < 0)
            {
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
            if (mode == LoadSceneMode.Single)
            {
                DropSceneObjects();
            }
            s_Active = new Scene { name = sceneName, buildIndex = index };
            Debug.Log("[Scene] " + sceneName);
            // The scene is built inside this call here; Unity finishes LoadScene in the next
            // frame.
            s_Builders[index].Value();
            PlayerLoop.SendToAll("OnLevelWasLoaded", index);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = new AsyncOperation();
            s_Pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, operation));
            return operation;
        }

        public static bool UnloadScene(string sceneName)
        {
            if (s_Active.name == sceneName)
            {
                DropSceneObjects();
            }
            // This returns true for any name here, and drops objects only for the active scene,
            // which stays recorded as active.
            return true;
        }

        /// <summary>Asynchronous loads finish at the end of the frame that follows the request.</summary>
        internal static void ProcessPending()
        {
            foreach (var pending in s_Pending.ToArray())
            {
                s_Pending.Remove(pending);
                pending.Value.isDone = true;
                if (s_Builders.FindIndex(b => b.Key == pending.Key) < 0)
                {
                    Debug.LogError("Scene '" + pending.Key + "' couldn't be loaded because it has not been added to the build settings");
                    continue;
                }
                LoadScene(pending.Key, LoadSceneMode.Single);
            }
        }

        private static void DropSceneObjects()
        {
            foreach (GameObject go in GameObject.s_All.ToArray())
            {
                if (go && go.transform.parent == null && !go.m_KeepOnLoad)
                {
                    Object.DestroyImmediate(go);
                }
            }
        }
    }
}
