/*
 * Gives each MonoBehaviour type a lazily created static instance. Instance first searches the
 * scene, then attaches a new component to a GameObject named after the type. OnApplicationQuit
 * clears the cached instance.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected Singleton() {}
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
                    string instanceName = typeof(T).ToString();
                    // Returns null without caching when Camera.current is null, so a later access
                    // tries again.
                    if (Camera.current == null)
                    {
                        Debug.Log("CAMERA IS INACTIVE");
                        return null;   
                    }
                    
                    // typeof(T).ToString() is the full type name, including any namespace, so an
                    // existing object of that name is reused instead of creating another.
                    GameObject obj = GameObject.Find(instanceName);
                     
                    if (obj == null)
                    {
                        obj = new GameObject();
                        obj.name = instanceName;
                    }
                     
                    _instance = obj.AddComponent<T>();
                }
            }
            
            return _instance;
        }
    }

    public virtual void OnApplicationQuit()
    {
        _instance = null;
    }

    /// <summary>
    /// 부모 오브젝트 설정 기능 추가
    /// </summary>
    protected void SetParent(string parentGOName)
    {
        // A null name leaves the parent unchanged. Otherwise the named object is found or created
        // at the root, and this object is moved under it.
        if (parentGOName != null)
        {
            GameObject parentGO = GameObject.Find(parentGOName);

            if (parentGO == null)
            {
                parentGO = new GameObject();
                parentGO.name = parentGOName;
            }
            
            this.transform.parent = parentGO.transform;
        }
    }
}
