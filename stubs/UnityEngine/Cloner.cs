// Stand-in for the Unity engine: Instantiate. The copy carries the original's components (their serialized
// fields) and children; references into the original's hierarchy point at the copy's own objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly HashSet<Type> s_EngineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform)
        };

        internal static Object Clone(Object original, Transform parent)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return (Object)CopyPlain(original);
            }
            var map = new Dictionary<Object, Object>();
            var pending = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyHierarchy(source, map, pending);
            copy.name = source.name + "(Clone)";
            foreach (var pair in pending)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            bool wasActive = copy.activeInHierarchy;
            copy.transform.m_Parent = parent;
            parent?.m_Children.Add(copy.transform);
            // The copy wakes up now, as in Unity, when it is active where it lands.
            if (copy.activeInHierarchy)
            {
                PlayerLoop.OnHierarchyActiveChanged(copy, false);
            }
            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pending)
        {
            var copy = new GameObject(source.name);
            copy.SetActiveSilently(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            copy.tag = source.tag;
            copy.layer = source.layer;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                copy.m_Components.Add(cc);
                map[c] = cc;
                pending.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map, pending);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            copy.SetActiveSilently(source.activeSelf);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).SetEnabledSilently(b.enabled);
            }
            for (Type t = from.GetType(); t != null && !s_EngineBases.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        /// <summary>What Unity serializes: public fields and [SerializeField] ones, not [NonSerialized] ones.</summary>
        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))
            {
                return false;
            }
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return o != null && map.TryGetValue(o, out Object mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsSerializable && value.GetType().Assembly != typeof(object).Assembly && !(value is Delegate))
            {
                // A [Serializable] class is stored inside the component, so the copy gets its own.
                object copy = Activator.CreateInstance(value.GetType(), true);
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(copy, Remap(f.GetValue(value), map));
                    }
                }
                return copy;
            }
            // Values of other types, such as a Dictionary, are passed as they are, so the copy
            // shares the original's instance; Unity does not serialize these, so its copy keeps
            // the field's initial value.
            return value;
        }

        /// <summary>
        /// Every instance field is copied by reference in this stub, serialized or not, while
        /// Unity's Instantiate copies only serialized data.
        /// </summary>
        private static object CopyPlain(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            for (Type t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(copy, f.GetValue(original));
                }
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    public sealed partial class GameObject
    {
        internal void SetActiveSilently(bool value)
        {
            m_ActiveSelf = value;
        }
    }

    public partial class Behaviour
    {
        internal void SetEnabledSilently(bool value)
        {
            m_Enabled = value;
        }
    }
}
