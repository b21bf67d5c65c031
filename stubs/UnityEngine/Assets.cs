// Stand-in for the Unity engine: assets (Resources, TextAsset, art placeholders, AssetBundle, Caching) and the
// plain components the scripts reach (Camera, Animator, Animation, ParticleSystem, colliders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static partial class Resources
    {
        private static readonly string[] s_TextExtensions = { ".json", ".xml", ".csv", ".txt", ".bytes" };
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        private static GameObject s_PrefabRoot;

        /// <summary>The Resources folder copied beside the build.</summary>
        internal static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (s_Loaded.TryGetValue(key, out Object cached) && cached)
            {
                return cached;
            }
            Object asset = Create(path, type);
            if (asset != null)
            {
                s_Loaded[key] = asset;
            }
            return asset;
        }

        private static Object Create(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in s_TextExtensions)
                {
                    string file = Path.Combine(Folder, path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllBytes(file)) { name = name };
                    }
                }
            }
            // Sprites, textures, audio clips and prefabs are made for any path, so Load gives a
            // blank asset in this stub where Unity gives null for a path with no asset.
            if (type == typeof(Sprite))
            {
                return new Sprite { name = name };
            }
            if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                return new Texture2D(4, 4) { name = name };
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip { name = name };
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                return CreatePrefab(name, type);
            }
            return null;
        }

        /// <summary>A blank prefab: an object kept under an inactive root, carrying the asked component.</summary>
        private static Object CreatePrefab(string name, Type type)
        {
            if (!s_PrefabRoot)
            {
                s_PrefabRoot = new GameObject("Resources (prefabs)");
                s_PrefabRoot.SetActive(false);
                Object.DontDestroyOnLoad(s_PrefabRoot);
            }
            var go = new GameObject(name);
            go.transform.SetParent(s_PrefabRoot.transform);
            if (type == typeof(GameObject))
            {
                return go;
            }
            return go.GetComponent(type) ?? go.AddComponent(type);
        }

        /// <summary>Every live object of the type, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.s_All.ToArray())
            {
                if (go is T g)
                {
                    found.Add(g);
                }
                foreach (Component c in go.m_Components)
                {
                    if (c is T t && !c.m_Destroyed)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is done at once and frees nothing, unlike Unity, whose unload runs
            // over later frames.
            return new AsyncOperation { isDone = true };
        }
    }

    public partial class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); }
        }
    }

    public enum TextureFormat
    {
        RGBA32,
        ARGB32,
        RGB24,
        BGRA32
    }

    public partial class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>Art is a blank placeholder: a texture knows its size and nothing else.</summary>
    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        /// <summary>
        /// ReadPixels and Apply do nothing here, as this texture holds no pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            // This stub gives an empty array, while Unity returns the texture encoded as PNG.
            return new byte[0];
        }
    }

    public partial class Sprite : Object
    {
        private Texture2D m_Texture;

        public Texture2D texture
        {
            get { return m_Texture ?? (m_Texture = new Texture2D(4, 4) { name = name }); }
        }
    }

    public partial class AudioClip : Object
    {
    }

    public partial class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name, Type type)
        {
            // Any name gives a blank sprite, texture or clip in this stub, unlike Unity, which
            // returns null for a name the bundle does not hold.
            if (type == typeof(Sprite))
            {
                return new Sprite { name = name };
            }
            if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                return new Texture2D(4, 4) { name = name };
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip { name = name };
            }
            return Resources.Load(name, type);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    /// <summary>The bundle cache: versions of bundle URLs kept in a file beside the PlayerPrefs.</summary>
    public static partial class Caching
    {
        private static string File_
        {
            get { return Path.Combine(Application.persistentDataPath, "bundle_cache.txt"); }
        }

        private static HashSet<string> Read()
        {
            return File.Exists(File_) ? new HashSet<string>(File.ReadAllLines(File_)) : new HashSet<string>();
        }

        internal static void MarkCached(string url, int version)
        {
            HashSet<string> entries = Read();
            entries.Add(url + "@" + version);
            File.WriteAllLines(File_, entries);
        }

        public static bool IsVersionCached(string url, int version)
        {
            return Read().Contains(url + "@" + version);
        }

        public static bool CleanCache()
        {
            File.Delete(File_);
            return true;
        }
    }

    public partial class Camera : Behaviour
    {
        /// <summary>No camera renders here, as outside rendering on a device.</summary>
        public static Camera current
        {
            get { return null; }
        }

        public static Camera main
        {
            // Any camera found is returned, whatever its tag, unlike Unity, which gives the first
            // enabled camera tagged MainCamera.
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }

    public partial class Animator : Behaviour
    {
        public string playing;

        public void Play(string stateName)
        {
            playing = stateName;
        }

        public void PlayInFixedTime(string stateName)
        {
            playing = stateName;
        }

        public void SetTrigger(string name)
        {
            // The trigger name is stored as the playing state in this stub, while Unity sets an
            // Animator parameter and lets the state machine pick the state.
            playing = name;
        }
    }

    public partial class AnimationState
    {
        public float speed = 1f;
    }

    public partial class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                if (!m_States.TryGetValue(name, out AnimationState state))
                {
                    m_States[name] = state = new AnimationState();
                }
                return state;
            }
        }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public bool Play(string name)
        {
            // The name is ignored, and isPlaying stays true until Stop, unlike Unity, where it
            // turns false when the clip ends.
            return Play();
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public partial class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 size { get; set; }
    }

    public partial class Collider2D : Behaviour
    {
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
    }
}
