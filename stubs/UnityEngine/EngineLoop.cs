// Stand-in for the Unity engine: the player loop (frames of 1/60 s), Time, the scene's object registry and the life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;
        public static float time => (float)now;
        public static double timeAsDouble => now;
        public static float unscaledTime => (float)unscaledNow;
        /// <summary>
        /// This value moves forward by exactly 1/60 s for each Step and never reads the wall clock,
        /// while Unity's realtimeSinceStartup follows real elapsed time. Between Steps it stands
        /// still.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static float timeSinceLevelLoad => (float)now;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// This is the same value as deltaTime, so no smoothing takes place as it does in Unity.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Here fixedTime always equals time, while in Unity it advances in steps of
        /// fixedDeltaTime. Step reads neither fixedDeltaTime nor maximumDeltaTime.
        /// </summary>
        public static float fixedTime => (float)now;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>The player loop. Step() runs one frame of exactly 1/60 s.</summary>
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;
        /// <summary>Plug-ins (DOTween, UniRx, timers) hook their per-frame work here; raised after coroutines and Invokes.</summary>
        public static event Action Updating;

        sealed class InvokeEntry { public MonoBehaviour mb; public string method; public double due; public float rate; }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();

        /// <summary>
        /// Each frame runs, in order: pending Start calls, Update, coroutines, Invokes, the
        /// Updating event, LateUpdate, trigger checks, end-of-frame coroutines and due delayed
        /// destroys. Unlike Unity, no FixedUpdate is ever called (FrameMethods looks up only Start,
        /// Update and LateUpdate). Triggers are checked once per frame after LateUpdate, while
        /// Unity handles them in the fixed-step physics phase before Update.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.unscaledNow += FrameTime;
            Time.now += Time.deltaTime;

            var list = World.behaviours.ToArray();
            foreach (var b in list)
                if (b.live && !b.started && !b.destroyed) { b.started = true; Lifecycle.Call(b, Lifecycle.FrameMethods(b)[0], null); }
            foreach (var b in list)
                if (b.live && b.started && !b.destroyed && Lifecycle.FrameMethods(b)[1] != null) Lifecycle.Call(b, b.frameMethods[1], null);
            Coroutine.Tick(false);
            RunInvokes();
            Updating?.Invoke();
            foreach (var b in list)
                if (b.live && b.started && !b.destroyed && Lifecycle.FrameMethods(b)[2] != null) Lifecycle.Call(b, b.frameMethods[2], null);
            Physics2D.CheckTriggers();
            Coroutine.Tick(true);
            foreach (var d in destroys.ToArray())
                if (d.due <= Time.now + 1e-6) { destroys.Remove(d); Lifecycle.DestroyNow(d.obj); }
            World.Compact();
        }

        /// <summary>Steps frames until that much game time (unscaled) has passed.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds * 60.0 - 1e-4);
            for (int i = 0; i < n; i++) Step();
        }

        /// <summary>Forgets every object and resets time (for in-process tests).</summary>
        public static void Reset()
        {
            World.Clear();
            Coroutine.Reset();
            invokes.Clear();
            destroys.Clear();
            Physics2D.Reset();
            SceneLoad.Reset();
            Resources.Reset();
            Input.Reset();
            Updating = null;
            Time.now = Time.unscaledNow = 0;
            Time.frameCount = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1f;
        }

        internal static void QueueDestroy(Object o, float delay) => destroys.Add((o, Time.now + delay));

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { mb = mb, method = method, due = Time.now + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(e => e.mb == (object)mb && (method == null || e.method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method) =>
            invokes.Exists(e => e.mb == (object)mb && (method == null || e.method == method));

        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.mb.destroyed) { invokes.Remove(e); continue; }
                if (e.due > Time.now + 1e-6) continue;
                if (e.rate >= 0) e.due += Math.Max(e.rate, 1e-6f); else invokes.Remove(e);
                Lifecycle.CallMessage(e.mb, e.method, null);
            }
        }
    }

    /// <summary>The scene's objects (not prefab templates), in creation order.</summary>
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static bool dirty;

        internal static void Register(GameObject go) => objects.Add(go);
        /// <summary>Forgets every object; each counts as destroyed, so kept references compare equal to null.</summary>
        internal static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
        }
        internal static void MarkDirty() => dirty = true;
        internal static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static IEnumerable<GameObject> Objects()
        {
            foreach (var go in objects.ToArray()) if (!go.destroyed) yield return go;
        }

        internal static IEnumerable<Object> AllObjectsOf(Type type)
        {
            foreach (var go in Objects())
            {
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (var go in objects)
            {
                if (go.trans == (object)t) return i;
                if (!go.destroyed && go.trans.parentT == null) i++;
            }
            return 0;
        }
    }

    /// <summary>Adding components, Awake/OnEnable/OnDisable/OnDestroy and message calls by reflection.</summary>
    internal static class Lifecycle
    {
        /// <summary>Objects created while SceneLoad is open: no Awake/OnEnable until SceneLoad.End.</summary>
        internal static readonly HashSet<GameObject> deferred = new HashSet<GameObject>();
        internal static bool deferredMode;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static Component Add(GameObject go, Type type, bool lifecycle)
        {
            if (type == typeof(Transform)) return go.trans;
            if (type == typeof(RectTransform))
            {
                if (go.trans is RectTransform r0) return r0;
                var r = new RectTransform { go = go, parentT = go.trans.parentT, localPos = go.trans.localPos, localRot = go.trans.localRot, localScl = go.trans.localScl };
                r.children.AddRange(go.trans.children);
                foreach (var ch in r.children) ch.parentT = r;
                if (r.parentT != null) r.parentT.children[r.parentT.children.IndexOf(go.trans)] = r;
                go.components[go.components.IndexOf(go.trans)] = r;
                go.trans.destroyed = true;
                go.trans = r;
                return r;
            }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
                throw new ArgumentException("AddComponent: cannot add " + type);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && !t.IsAbstract && go.GetComponent(t) == null) Add(go, t, lifecycle);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && go.inScene)
            {
                World.behaviours.Add(mb);
                if (lifecycle) Refresh(mb);
            }
            return c;
        }

        static bool CanRun(GameObject go) => go.inScene && !go.destroyed && !deferred.Contains(go);

        /// <summary>Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's activity.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            var go = mb.go;
            if (mb.destroyed || go == null || !CanRun(go)) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null);
                if (mb.destroyed) return;
                active = go.activeInHierarchy;
            }
            bool shouldLive = active && mb.enabledFlag;
            if (shouldLive && !mb.live) { mb.live = true; CallMessage(mb, "OnEnable", null); }
            else if (!shouldLive && mb.live) { mb.live = false; CallMessage(mb, "OnDisable", null); }
            if (!active) Coroutine.Stop(mb, c => true);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
            foreach (var ch in go.trans.children.ToArray()) RefreshTree(ch.go);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.live) { mb.live = false; CallMessage(mb, "OnDisable", null); }
                foreach (var g in all)
                    foreach (var c in g.components.ToArray()) KillComponent(c);
                foreach (var g in all) g.destroyed = true;
                go.trans.parentT?.children.Remove(go.trans);
                World.MarkDirty();
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb && mb.live) { mb.live = false; CallMessage(mb, "OnDisable", null); }
                KillComponent(comp);
                comp.go?.components.Remove(comp);
                World.MarkDirty();
            }
            else obj.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) CallMessage(mb, "OnDestroy", null);
                Coroutine.Stop(mb, x => true);
                EngineLoop.CancelInvoke(mb, null);
            }
            c.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var ch in go.trans.children) Collect(ch.go, all);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(Object) && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1) { m = mi; break; }
            methods[(type, name)] = m;
            return m;
        }

        static readonly Dictionary<Type, MethodInfo[]> frameMethods = new Dictionary<Type, MethodInfo[]>();
        /// <summary>Start, Update, LateUpdate of the behaviour's class (null where it has none).</summary>
        internal static MethodInfo[] FrameMethods(MonoBehaviour mb)
        {
            if (mb.frameMethods != null) return mb.frameMethods;
            var t = mb.GetType();
            if (!frameMethods.TryGetValue(t, out var ms))
                frameMethods[t] = ms = new[] { FindMethod(t, "Start"), FindMethod(t, "Update"), FindMethod(t, "LateUpdate") };
            return mb.frameMethods = ms;
        }

        /// <summary>Calls a message method by name (private too); exceptions are logged as Unity does. Returns its result.</summary>
        internal static object CallMessage(MonoBehaviour mb, string name, object arg, bool keepEnumerator = false) =>
            Call(mb, FindMethod(mb.GetType(), name), arg, keepEnumerator);

        internal static object Call(MonoBehaviour mb, MethodInfo m, object arg, bool keepEnumerator = false)
        {
            if (m == null) return null;
            object r;
            try { r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            catch (ArgumentException e) { Debug.LogException(e); return null; }
            if (!keepEnumerator && r is IEnumerator en && mb.go != null && mb.go.activeInHierarchy) mb.StartCoroutine(en);
            return r;
        }
    }
}
