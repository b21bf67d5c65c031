// Stand-in for Stan's Assets common library: SA.Common.Pattern.Singleton<T>, a MonoBehaviour singleton.
using UnityEngine;

namespace SA.Common.Pattern
{
    /// <summary>
    /// The first access finds the existing T; when there is none it creates a GameObject named after
    /// the type with T on it, kept across scene loads.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    if (_instance == null)
                    {
                        GameObject obj = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(obj);
                        _instance = obj.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
