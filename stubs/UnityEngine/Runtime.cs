// Stand-in for the Unity engine: Time, Debug, Application, Screen, Input and the small static settings the scripts touch.
using System;
using System.IO;

namespace UnityEngine
{
    public static partial class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        public static float realtimeSinceStartup
        {
            // This follows the stepped frame clock here; in Unity it is real elapsed time.
            get { return unscaledTime; }
        }

        /// <summary>
        /// Time moves by a fixed step per call here, rather than by measured wall time as in Unity.
        /// </summary>
        internal static void Advance()
        {
            // One frame lasts 1/targetFrameRate seconds (the game asks for 30).
            float frameDuration = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            frameCount++;
            unscaledDeltaTime = frameDuration;
            unscaledTime += frameDuration;
            deltaTime = frameDuration * timeScale;
            time += deltaTime;
        }
    }

    public static partial class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Report(text, type);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarning(string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Write(exception, LogType.Exception);
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        Japanese,
        Korean,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Report(string text, LogType type)
        {
            // The stack trace is always empty here, unlike in Unity's callback.
            logMessageReceived?.Invoke(text, string.Empty, type);
        }

        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            // This is fixed here, as are the platform and reachability below; Unity reads them
            // from the device.
            get { return SystemLanguage.English; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>The save folder: the setting UNITY_PERSISTENT_DATA_PATH, else a folder beside the build.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string loadedLevelName
        {
            get { return SceneManagement.SceneManager.GetActiveScene().name; }
        }

        public static void OpenURL(string url)
        {
            // This only logs here; Unity opens the address.
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            PlayerLoop.Quit();
        }
    }

    public static partial class Screen
    {
        /// <summary>
        /// The screen size is fixed at 720 by 1280 here.
        /// </summary>
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static partial class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static partial class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static partial class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static partial class Input
    {
        /// <summary>
        /// Input never reports a key or a click here.
        /// </summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }
    }

    public sealed partial class GUILayoutOption
    {
        internal GUILayoutOption(float height)
        {
            this.height = height;
        }

        internal float height;
    }

    public static partial class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        /// <summary>
        /// This draws nothing and never reports a press here.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return false;
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption(height);
        }
    }
}
