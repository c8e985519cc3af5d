// Stand-in for Unity's player loop (UnityEngine): one frame loop driven by Engine.Step, the script
// life cycle, Invoke/InvokeRepeating, coroutines, deferred Destroy and messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
    }
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        /// <summary>Exceptions thrown by the game's code during frames or messages (logged as Unity does, and kept here).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public const float FrameTime = 1f / 60f;

        /// <summary>Runs frames of 1/60 s of game time for the given number of seconds (at least one frame).</summary>
        public static void Step(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Clears the scene, the clock, input and pending work (tests start from here).</summary>
        public static void Reset()
        {
            s_Roots.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); Exceptions.Clear();
            Time.Reset(); Input.Reset(); Screen.width = 800; Screen.height = 480;
            Resources.ClearCache(); Physics2D.Reset(); Application.ResetQuit();
        }

        static void Frame()
        {
            Time.Advance(FrameTime);
            List<MonoBehaviour> all = ActiveBehaviours();
            foreach (MonoBehaviour b in all)
                if (!b.m_Started && Alive(b))
                {
                    b.m_Started = true;
                    object r = Messages.Call(b, "Start", null);
                    if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
                }
            MouseDown();
            // FixedUpdate runs exactly once per frame here, before the physics step; Unity runs it
            // on its own fixed timestep, zero or several times in a frame.
            foreach (MonoBehaviour b in all) if (Alive(b)) Messages.Call(b, "FixedUpdate", null);
            Physics2D.Simulate(Time.deltaTime);
            foreach (MonoBehaviour b in all) if (Alive(b) && b.m_Started) Messages.Call(b, "Update", null);
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour b in all) if (Alive(b) && b.m_Started) Messages.Call(b, "LateUpdate", null);
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        // a touch that begins on a collider that the main camera sees sends OnMouseDown to the nearest one
        static void MouseDown()
        {
            Camera cam = Camera.main;
            if (cam == null || Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began) return;
            Collider2D[] hits = Physics2D.OverlapPointAll(cam.ScreenToWorldPoint(Input.GetTouch(0).position), cam.cullingMask);
            if (hits.Length > 0) hits[0].gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        }

        static bool Alive(MonoBehaviour b) { return !b.m_Destroyed && b.m_Enabled && b.m_GameObject.activeInHierarchy; }

        internal static IEnumerable<GameObject> AllActiveObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
                foreach (GameObject go in Walk(root, true)) yield return go;
        }
        internal static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
        {
            if (go.m_Destroyed || (activeOnly && !go.m_ActiveSelf)) yield break;
            yield return go;
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
                foreach (GameObject c in Walk(t.m_GameObject, activeOnly)) yield return c;
        }
        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in AllActiveObjects())
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour && ((MonoBehaviour)c).m_Enabled) list.Add((MonoBehaviour)c);
            return list;
        }

        // ---- life cycle ----
        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || !c.m_GameObject.activeInHierarchy) return;
            Wake(b);
        }
        static void Wake(MonoBehaviour b)
        {
            if (!b.m_Awoken) { b.m_Awoken = true; Messages.Call(b, "Awake", null); }
            if (b.m_Enabled && !b.m_Destroyed) Messages.Call(b, "OnEnable", null);
        }
        internal static void ActiveChanged(GameObject go, bool now)
        {
            foreach (GameObject g in Walk(go, true))
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || b.m_Destroyed) continue;
                    if (now) Wake(b);
                    else
                    {
                        if (b.m_Enabled) Messages.Call(b, "OnDisable", null);
                        StopCoroutine(b, null, null, "*");
                    }
                }
        }
        internal static void EnabledChanged(MonoBehaviour b, bool enabled)
        {
            if (enabled) Wake(b); else Messages.Call(b, "OnDisable", null);
        }

        // ---- Destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
                if (d.Value <= Time.time) { s_Destroys.Remove(d); DestroyNow(d.Key); }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                bool active = go.activeInHierarchy;
                List<GameObject> all = new List<GameObject>(Walk(go, false));
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray()) EndComponent(c, active && g.activeInHierarchy);
                go.transform.SetParentRaw(null);
                s_Roots.Remove(go);
                foreach (GameObject g in all) g.m_Destroyed = true;
                return;
            }
            Component comp = obj as Component;
            if (comp != null && !(comp is Transform))
            {
                EndComponent(comp, comp.m_GameObject.activeInHierarchy);
                comp.m_GameObject.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }
        static void EndComponent(Component c, bool active)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.m_Destroyed)
            {
                if (active && b.m_Enabled) Messages.Call(b, "OnDisable", null);
                if (b.m_Awoken) Messages.Call(b, "OnDestroy", null);
                CancelInvoke(b, null);
                StopCoroutine(b, null, null, "*");
            }
            c.m_Destroyed = true;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            s_Invokes.Add(new Invocation { target = b, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            s_Invokes.RemoveAll(i => i.target == (object)b && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour b, string method)
        {
            return s_Invokes.Exists(i => i.target == (object)b && (method == null || i.method == method));
        }
        static void RunInvokes()
        {
            // a repeating invoke faster than the frame runs as often as it fell due
            foreach (Invocation i in s_Invokes.ToArray())
                while (s_Invokes.Contains(i) && i.due <= Time.time)
                {
                    if (i.target.m_Destroyed) { s_Invokes.Remove(i); break; }
                    if (i.repeat > 0) i.due += i.repeat; else s_Invokes.Remove(i);
                    if (!i.target.m_GameObject.activeInHierarchy && i.repeat > 0) continue;
                    Messages.Call(i.target, i.method, null);
                }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            c.stack.Push(routine);
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co, IEnumerator routine, string method = null)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.owner == (object)owner && (c == co || c.routine == routine || method == "*"
                    || (method != null && c.routine.GetType().Name.Contains("<" + method + ">"))))
                {
                    c.done = true;
                    s_Coroutines.Remove(c);
                }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.m_Destroyed) { c.done = true; s_Coroutines.Remove(c); continue; }
                // WaitForFixedUpdate gets no case of its own, so it resumes with the coroutines
                // that yielded null, after Update; Unity resumes it after the next FixedUpdate.
                if ((c.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (c.waitFor is WaitForSeconds && Time.time < c.resumeAt) continue;
                if (c.waitFor is Coroutine && !((Coroutine)c.waitFor).done) continue;
                if (c.waitFor is CustomYieldInstruction && ((CustomYieldInstruction)c.waitFor).keepWaiting) continue;
                Advance(c);
            }
        }
        static void Advance(Coroutine c)
        {
            while (true)
            {
                if (c.stack.Count == 0) { c.done = true; s_Coroutines.Remove(c); return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e, c.owner, "coroutine"); c.done = true; s_Coroutines.Remove(c); return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction)) { c.stack.Push((IEnumerator)y); continue; }
                c.waitFor = y;
                if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        internal static void Report(Exception e, Object where, string what)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + what + " of " + (where == null ? "?" : where.name) + ")\n" + e.StackTrace);
        }
    }

    /// <summary>Unity's messages by name: methods found on the script's class, private ones too.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            var key = (type, name);
            MethodInfo[] found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            found = list.ToArray();
            s_Cache[key] = found;
            return found;
        }

        /// <summary>Calls the method; returns what it returned (null when there is none).</summary>
        internal static object Call(Component target, string name, object value)
        {
            object result;
            Invoke(target, name, value, false, out result);
            return result;
        }
        internal static bool Send(Component target, string name, object value, bool logMismatch)
        {
            object result;
            return Invoke(target, name, value, logMismatch, out result);
        }
        static bool Invoke(Component target, string name, object value, bool logMismatch, out object result)
        {
            result = null;
            MethodInfo[] ms = Find(target.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo chosen = null; object[] args = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0 && value == null) { chosen = m; args = null; break; }
                if (ps.Length == 1)
                {
                    object a;
                    if (TryArg(ps[0], value, out a)) { chosen = m; args = new[] { a }; if (value != null) break; }
                }
            }
            if (chosen == null)
            {
                if (ms.Length > 0 && ms[0].GetParameters().Length == 0) { chosen = ms[0]; args = null; }
                else
                {
                    if (logMismatch) Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": the parameter does not match");
                    return true;
                }
            }
            try { result = chosen.Invoke(target, args); }
            catch (Exception e) { Engine.Report(e, target, name); }
            return true;
        }
        static bool TryArg(ParameterInfo p, object value, out object arg)
        {
            arg = value;
            Type t = p.ParameterType;
            if (value == null) { if (p.HasDefaultValue) { arg = p.DefaultValue; return true; } return !t.IsValueType; }
            return t.IsInstanceOfType(value);
        }
    }
}
