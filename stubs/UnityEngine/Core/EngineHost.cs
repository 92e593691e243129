// Stand-in for the Unity player loop: the host drives frames (Start, Update, coroutines, Invokes, triggers, LateUpdate, OnGUI, end of frame, destroys) and injects input; life-cycle callbacks are found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Static host that plays the player loop. The caller drives each frame, which advances time
    /// and calls life-cycle methods, found by reflection, on every registered behaviour. The frame
    /// also steps coroutines and invokes, checks triggers and ends with the queued destroys.
    /// Registries hold objects, behaviours, coroutines and invokes until they are marked destroyed,
    /// done or cancelled.
    /// </summary>
    public static class EngineHost
    {
        public static float FrameStep = 0.05f;
        public static Action<string> BuildScene;
        public static Func<string, Type, Object> LoadResource;
        public static string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) is string h && h.Length > 0 ? h : Path.GetTempPath(), ".lifesim");
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> s_destroyQueue = new List<(Object, float)>();

        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time, Repeat;
            public bool Cancelled;
        }

        // ---------------- host API ----------------
        public static void Frame()
        {
            // Every frame advances the clock by exactly FrameStep, unlike Unity, where the frame
            // time is measured.
            Time.Advance(FrameStep);
            Input.BeginFrame();
            SceneManager.ProcessPendingLoad();

            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b._started && b._onEnableCalled && !b._destroyed)
                {
                    b._started = true;
                    Call(b, Callbacks.Of(b).Start);
                }
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (b._started && b._onEnableCalled && !b._destroyed) Call(b, Callbacks.Of(b).Update);

            RunCoroutines(false);
            RunInvokes();
            // Triggers are checked after Update and coroutines here, and there is no FixedUpdate
            // pass, unlike Unity, which sends trigger messages from its physics step before
            // Update.
            Physics.CheckTriggers();

            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (b._started && b._onEnableCalled && !b._destroyed) Call(b, Callbacks.Of(b).LateUpdate);

            GUI.BeginPass();
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (b._started && b._onEnableCalled && !b._destroyed) Call(b, Callbacks.Of(b).OnGUI);
            GUI.EndPass();

            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        public static void RunFor(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 1e-4));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) MarkDestroyed(go);
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            Physics.ResetTriggers();
            Time.ResetClock();
            Input.ResetState();
            SceneManager.ResetState();
        }

        // The app sent to the background for some seconds, then back (OnApplicationPause true, then false).
        public static void Pause(float seconds)
        {
            SendPause(true);
            Time.Advance(seconds);
            SendPause(false);
        }

        // The app goes to the background (true) or comes back (false).
        public static void SendPause(bool paused)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b._destroyed) Call(b, Find(b.GetType(), "OnApplicationPause", typeof(bool)), paused);
        }

        // The app quits (OnApplicationQuit to the live behaviours).
        public static void SendQuit()
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b._destroyed) Call(b, Find(b.GetType(), "OnApplicationQuit"));
        }

        public static void PressKey(KeyCode key) => Input.QueueKey(key);
        public static void Touch(Vector2 screenPos, TouchPhase phase) => Input.QueueTouch(screenPos, phase);

        public static IEnumerable<GameObject> AllObjects() => s_objects.Where(o => !o._destroyed).ToArray();

        // ---------------- registry and life cycle ----------------
        internal static void Register(GameObject go) => s_objects.Add(go);
        internal static void RegisterBehaviour(MonoBehaviour b) => s_behaviours.Add(b);

        static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            foreach (Component c in go._components) c._destroyed = true;
        }

        internal static void RefreshComponent(Component c)
        {
            if (!(c is MonoBehaviour b) || b._destroyed) return;
            if (b._go.activeInHierarchy && !b._awoken)
            {
                b._awoken = true;
                Call(b, Callbacks.Of(b).Awake);
            }
            bool on = !b._destroyed && b._enabled && b._go.activeInHierarchy;
            if (on && !b._onEnableCalled)
            {
                b._onEnableCalled = true;
                Call(b, Callbacks.Of(b).OnEnable);
            }
            else if (!on && b._onEnableCalled)
            {
                b._onEnableCalled = false;
                Call(b, Callbacks.Of(b).OnDisable);
            }
        }

        // Re-evaluates every behaviour of a subtree after its active state (or parent) changed.
        internal static void RefreshTree(GameObject go)
        {
            if (go._destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go._components.ToArray())
            {
                RefreshComponent(c);
                if (!active && c is MonoBehaviour b) b.StopAllCoroutines();
            }
            foreach (Transform child in go.transform._children.ToArray()) RefreshTree(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float delay) => s_destroyQueue.Add((obj, Time.time + delay));

        static void RunDestroys()
        {
            var due = s_destroyQueue.Where(d => d.time <= Time.time + 1e-4f).ToList();
            s_destroyQueue.RemoveAll(d => d.time <= Time.time + 1e-4f);
            foreach (var d in due) DestroyNow(d.obj);
            s_objects.RemoveAll(o => o._destroyed);
            s_behaviours.RemoveAll(b => b._destroyed);
            s_coroutines.RemoveAll(c => c._done);
            s_invokes.RemoveAll(i => i.Cancelled);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyTree(go);
                    go.transform._parent?._children.Remove(go.transform);
                    break;
                case Transform _:
                    Console.Error.WriteLine("Destroying the transform component is not permitted.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    c._go._components.Remove(c);
                    break;
                default:
                    obj._destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go._components.ToArray()) DestroyComponent(c);
            foreach (Transform child in go.transform._children.ToArray()) DestroyTree(child.gameObject);
            go._destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c._destroyed) return;
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                CancelInvoke(b, null);
                if (b._onEnableCalled)
                {
                    b._onEnableCalled = false;
                    Call(b, Callbacks.Of(b).OnDisable);
                }
                if (b._awoken) Call(b, Callbacks.Of(b).OnDestroy);
            }
            c._destroyed = true;
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine(owner, routine) { _methodName = methodName };
            owner._coroutines.Add(c);
            s_coroutines.Add(c);
            c.Step();
            return c;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
                if (c.Ready(endOfFrame)) c.Step();
        }

        // ---------------- Invoke ----------------
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + delay, Repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_invokes)
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) e.Cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            s_invokes.Any(e => !e.Cancelled && ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.Cancelled || e.Time > Time.time + 1e-4f) continue;
                if (e.Owner._destroyed) { e.Cancelled = true; continue; }
                if (e.Repeat > 0) e.Time += e.Repeat; else e.Cancelled = true;
                CallByName(e.Owner, e.Method, null);
            }
        }

        // ---------------- reflection calls ----------------
        internal sealed class Callbacks
        {
            static readonly Dictionary<Type, Callbacks> s_cache = new Dictionary<Type, Callbacks>();
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnTriggerEnter, OnTriggerExit;

            public static Callbacks Of(MonoBehaviour b)
            {
                Type t = b.GetType();
                if (!s_cache.TryGetValue(t, out Callbacks cb))
                {
                    cb = new Callbacks
                    {
                        Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"),
                        Update = Find(t, "Update"), LateUpdate = Find(t, "LateUpdate"), OnGUI = Find(t, "OnGUI"), OnDisable = Find(t, "OnDisable"),
                        OnDestroy = Find(t, "OnDestroy"),
                        OnTriggerEnter = Find(t, "OnTriggerEnter", typeof(Collider)), OnTriggerExit = Find(t, "OnTriggerExit", typeof(Collider)),
                    };
                    s_cache[t] = cb;
                }
                return cb;
            }
        }

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type t, string name, params Type[] args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Declared, null, args, null);
                if (m != null) return m;
            }
            return null;
        }

        internal static object Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try
            {
                object r = m.Invoke(b, args);
                if (r is IEnumerator e && m.Name != "StartCoroutine" && !b._destroyed && b._go.activeInHierarchy && IsMessage(m.Name))
                    return b.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        static bool IsMessage(string n) => n == "Start" || n == "OnTriggerEnter" || n == "OnTriggerExit";

        // Calls a method by name with no argument or with the one given (SendMessage, Invoke, StartCoroutine(string)).
        internal static object CallByName(MonoBehaviour b, string name, object arg)
        {
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0) return Call(b, m);
                    if (n == 1) return Call(b, m, arg);
                }
            return null;
        }

        internal static void SendTrigger(GameObject go, bool enter, Collider other)
        {
            foreach (Component c in go._components.ToArray())
                if (c is MonoBehaviour b && !b._destroyed)
                {
                    Callbacks cb = Callbacks.Of(b);
                    Call(b, enter ? cb.OnTriggerEnter : cb.OnTriggerExit, other);
                }
        }

        internal static void LogException(Exception e) => Console.Error.WriteLine(e);
    }
}
