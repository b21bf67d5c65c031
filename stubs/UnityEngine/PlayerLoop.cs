// Stand-in for the Unity engine: the player loop. Calls the script messages by reflection as Unity does
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy ...), runs coroutines and Invoke,
// and destroys objects at the end of the frame. RunFrames is the one entry that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private sealed class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Repeat;
        }

        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<Invocation> s_Invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs the given number of frames, each advancing the clock by Time.deltaTime.</summary>
        public static void RunFrames(int count)
        {
            // Each frame sends Start, Update and LateUpdate but no FixedUpdate or OnGUI, which
            // Unity's own loop also calls.
            for (int i = 0; i < count; i++)
            {
                Time.Advance();
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.m_Started && mb.isActiveAndEnabled)
                    {
                        mb.m_Started = true;
                        Send(mb, "Start");
                    }
                }
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started && mb.isActiveAndEnabled)
                    {
                        Send(mb, "Update");
                    }
                }
                ResumeCoroutines(false);
                RunInvokes();
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started && mb.isActiveAndEnabled)
                    {
                        Send(mb, "LateUpdate");
                    }
                }
                ResumeCoroutines(true);
                ProcessDestroys();
                SceneManagement.SceneManager.ProcessPending();
            }
        }

        /// <summary>Sends OnApplicationQuit to every live script, then disables and destroys every object, as the player does on exit.</summary>
        internal static void Quit()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                Send(mb, "OnApplicationQuit");
            }
            GameObject[] roots = GameObject.s_All.Where(go => go.transform.m_Parent == null).ToArray();
            foreach (GameObject go in roots)
            {
                Walk(go, false);
            }
            foreach (GameObject go in roots)
            {
                DestroyGameObject(go);
            }
        }

        internal static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.isActiveAndEnabled)
                {
                    Send(mb, message, arg);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!s_Methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length)
                        .FirstOrDefault();
                }
                s_Methods[(type, name)] = found;
            }
            return found;
        }

        internal static object Invoke(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                throw new MissingMethodException(target.GetType().Name, name);
            }
            return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        internal static bool CallByName(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                return false;
            }
            Run(target, m, arg);
            return true;
        }

        private static void Send(MonoBehaviour mb, string message, object arg = null)
        {
            if (mb.m_Destroyed)
            {
                return;
            }
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m != null)
            {
                Run(mb, m, arg);
            }
        }

        private static void Run(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message found here that returns IEnumerator, Update included, is run as a
                // coroutine, whereas Unity runs only some messages such as Start that way and
                // gives an error for an Update that is a coroutine.
                if (result is IEnumerator routine && m.ReturnType == typeof(IEnumerator))
                {
                    StartCoroutine(mb, routine, m.Name);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // ---- activation ----

        internal static void Activate(MonoBehaviour mb)
        {
            if (!s_Behaviours.Contains(mb))
            {
                s_Behaviours.Add(mb);
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.m_EnabledCalled && mb.gameObject.activeInHierarchy && !mb.m_Destroyed)
            {
                mb.m_EnabledCalled = true;
                Send(mb, "OnEnable");
            }
        }

        private static void Deactivate(MonoBehaviour mb)
        {
            if (mb.m_EnabledCalled)
            {
                mb.m_EnabledCalled = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void OnEnabledChanged(MonoBehaviour mb)
        {
            if (mb.gameObject == null || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabled)
            {
                Activate(mb);
            }
            else
            {
                Deactivate(mb);
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (wasActive == isActive)
            {
                return;
            }
            Walk(go, isActive);
        }

        private static void Walk(GameObject go, bool activate)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    if (activate)
                    {
                        if (go.activeInHierarchy)
                        {
                            Activate(mb);
                        }
                    }
                    else
                    {
                        Deactivate(mb);
                        StopCoroutines(mb, r => true);
                    }
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                // A child that is inactive itself was not active before, and stays so.
                if (child.gameObject.activeSelf)
                {
                    Walk(child.gameObject, activate);
                }
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroys()
        {
            foreach (var entry in s_Destroys.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    s_Destroys.Remove(entry);
                    if (entry.Key)
                    {
                        DestroyNow(entry.Key);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform t)
            {
                DestroyGameObject(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.m_Components.Remove(c);
            }
            else
            {
                // Other objects, such as a ScriptableObject, are only flagged as destroyed here,
                // whereas Unity also sends them OnDisable and OnDestroy.
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyGameObject(child.gameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c);
            }
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
            go.m_Destroyed = true;
            GameObject.s_All.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                Deactivate(mb);
                StopCoroutines(mb, r => true);
                CancelInvoke(mb, null);
                if (mb.m_Awoken)
                {
                    Send(mb, "OnDestroy");
                }
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine(owner, routine, methodName);
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.Done = true;
                return co;
            }
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.Owner == owner && match(co))
                {
                    co.Done = true;
                    s_Coroutines.Remove(co);
                    co.Dispose();
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.Done || co.Owner.m_Destroyed || (co.Waiting is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                if (co.StartFrame == Time.frameCount && !endOfFrame)
                {
                    continue;
                }
                if (IsWaiting(co.Waiting))
                {
                    continue;
                }
                Step(co);
            }
        }

        private static bool IsWaiting(object waiting)
        {
            switch (waiting)
            {
                case WaitForSeconds w:
                    return Time.time < w.m_Until;
                case Coroutine c:
                    return !c.Done;
                case CustomYieldInstruction y:
                    return y.keepWaiting;
                case AsyncOperation op:
                    return !op.isDone;
                default:
                    return false;
            }
        }

        private static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                IEnumerator top = co.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.Stack.Pop();
                    if (co.Stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    co.Stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds w)
                {
                    w.m_Until = Time.time + w.m_Seconds;
                }
                co.Waiting = current;
                co.StartFrame = Time.frameCount;
                if (current is Coroutine inner && inner.Done)
                {
                    continue;
                }
                return;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.Done = true;
            s_Coroutines.Remove(co);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_Invokes.Add(new Invocation { Target = target, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(i => i.Target == (object)target && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_Invokes.Any(i => i.Target == (object)target && i.Method == method);
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (inv.Time > Time.time || !s_Invokes.Contains(inv))
                {
                    continue;
                }
                if (inv.Target.m_Destroyed)
                {
                    s_Invokes.Remove(inv);
                    continue;
                }
                if (inv.Repeat > 0f)
                {
                    inv.Time += inv.Repeat;
                }
                else
                {
                    s_Invokes.Remove(inv);
                }
                if (inv.Target.isActiveAndEnabled || inv.Repeat <= 0f)
                {
                    // A method that cannot be found is skipped silently here, whereas Unity logs
                    // an error for an Invoke whose method cannot be called.
                    CallByName(inv.Target, inv.Method, null);
                }
            }
        }
    }
}
