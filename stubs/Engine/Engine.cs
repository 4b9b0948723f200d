// Stand-in for the Unity engine's player loop: the scene's objects, lifecycle messages by
// reflection (Awake, OnEnable, Start, FixedUpdate, physics messages, Update, coroutines, invokes,
// LateUpdate, end of frame), end-of-frame Destroy, Instantiate cloning a hierarchy, and a fixed
// time step. The host (or a test) builds the scene, then calls Step() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due, float repeat)> invokes =
            new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(float due, Action action)> timers = new List<(float, Action)>();
        static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Queue<Action> mainThread = new Queue<Action>();
        internal static bool buildingPrefab;
        static bool loading;

        /// <summary>Every exception a script threw; the frame goes on, as in the engine.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static int frameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>Empties the scene and clock (a fresh start for a test or the host).</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); invokes.Clear(); timers.Clear(); pendingDestroy.Clear(); Errors.Clear();
            lock (mainThread) mainThread.Clear();
            Physics2D.Reset(); Input.Reset(); PlayerPrefs.Reload();
            Time.time = 0; Time.timeScale = 1; frameCount = 0; QuitRequested = false; loading = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>While loading, objects get no Awake/OnEnable; EndLoading runs them, as a scene load does.</summary>
        public static void BeginLoading() => loading = true;
        public static void EndLoading()
        {
            loading = false;
            foreach (var g in objects.Where(o => o.inScene && o.activeInHierarchy).ToList()) Activate(g);
        }

        /// <summary>Objects made inside build() are prefabs: outside the scene, for Instantiate only.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = buildingPrefab; buildingPrefab = true;
            try { return build(); } finally { buildingPrefab = was; }
        }

        /// <summary>Runs an action on the frame loop after the given game seconds.</summary>
        internal static void After(float seconds, Action a) => timers.Add((Time.time + seconds, a));

        /// <summary>Runs an action on the frame loop (for work finished on another thread).</summary>
        public static void RunOnMainThread(Action a) { lock (mainThread) mainThread.Enqueue(a); }

        internal static void Register(GameObject g) => objects.Add(g);
        /// <summary>Every object in the scene, active or not (prefabs are not in it).</summary>
        public static IEnumerable<GameObject> AllObjects() => SceneObjects();
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.inScene && !g.destroyed).ToList();
        internal static IEnumerable<GameObject> Subtree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(c => Subtree(c.gameObject)));
        internal static List<GameObject> ActiveSubtree(GameObject g) =>
            Subtree(g).Where(o => o.inScene && o.activeInHierarchy).ToList();

        internal static void ActivityChanged(List<GameObject> before, List<GameObject> after)
        {
            if (loading) return;
            foreach (var g in before.Except(after)) Deactivate(g);
            foreach (var g in after.Except(before)) Activate(g);
        }

        static void Activate(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                if (mb.enabled && g.activeInHierarchy) Send(mb, "OnEnable");
            }
        }

        static void Deactivate(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
                StopCoroutines(mb, null);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!loading && c is MonoBehaviour mb && c.gameObject.inScene && c.gameObject.activeInHierarchy)
            {
                mb.awoken = true; Send(mb, "Awake");
                if (mb.enabled) Send(mb, "OnEnable");
            }
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (Type k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return methods[(t, name)] = m;
        }

        /// <summary>Calls a message on a script if it declares it; an exception is logged, not thrown.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogError(e.InnerException); }
        }

        public static void LogError(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        static IEnumerable<MonoBehaviour> Live() => SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.enabled && !mb.destroyed).ToList();

        /// <summary>Runs one frame of the fixed time step.</summary>
        public static void Step()
        {
            frameCount++;
            // Time.deltaTime is always FrameTime times timeScale here, unlike Unity, where it is
            // the measured length of the last frame. A run of n frames therefore advances
            // Time.time by exactly n/60 seconds at scale 1.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Action[] queued;
            lock (mainThread) { queued = mainThread.ToArray(); mainThread.Clear(); }
            foreach (var a in queued) { try { a(); } catch (Exception e) { LogError(e); } }

            // Scripts of objects made by a Start (a rival's head) start too before the physics step.
            for (var fresh = Live().Where(m => !m.started).ToList(); fresh.Count > 0; fresh = Live().Where(m => !m.started).ToList())
                foreach (var mb in fresh) { mb.started = true; Send(mb, "Start"); }
            // FixedUpdate and the physics step run exactly once per frame with the frame's delta
            // in this stub. Unity instead runs them on their own fixed timestep, zero or more
            // times a frame.
            foreach (var mb in Live().Where(m => m.started)) Send(mb, "FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            foreach (var mb in Live().Where(m => m.started)) Send(mb, "Update");
            RunInvokes();
            foreach (var t in timers.Where(t => Time.time >= t.due - 1e-5f).ToList()) { timers.Remove(t); t.action(); }
            RunCoroutines(false);
            foreach (var mb in Live().Where(m => m.started)) Send(mb, "LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given game seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !QuitRequested; i++) Step();
        }

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogError(e); more = false; }
            if (!more || c.stopped) { c.done = true; coroutines.Remove(c); return; }
            object y = c.routine.Current;
            c.waitingOn = y;
            c.wakeFrame = frameCount + 1;
            if (y is WaitForSeconds w) c.wakeTime = Time.time + w.seconds;
            else if (y is IEnumerator inner) c.waitingOn = StartCoroutine(c.owner, inner, null);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.stopped || c.owner.destroyed) { coroutines.Remove(c); c.done = true; continue; }
                // Any other yielded value, such as an AsyncOperation, falls to the default arm and
                // resumes on the next frame. Unity instead waits for that operation to finish.
                bool ready = c.waitingOn switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    WaitForSeconds _ => !endOfFrame && Time.time >= c.wakeTime - 1e-5f,
                    Coroutine inner => !endOfFrame && (inner == null || inner.done),
                    _ => !endOfFrame && frameCount >= c.wakeFrame,
                };
                if (ready) Advance(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && (name == null || c.methodName == name)).ToList())
            {
                c.stopped = true; c.done = true; coroutines.Remove(c);
            }
        }
        #endregion

        #region Invoke
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add((owner, method, Time.time + time, repeat));
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => ReferenceEquals(i.owner, owner) && i.method == method);

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time < inv.due - 1e-5f) continue;
                int at = invokes.IndexOf(inv);
                if (inv.repeat > 0) invokes[at] = (inv.owner, inv.method, inv.due + inv.repeat, inv.repeat);
                else invokes.RemoveAt(at);
                Send(inv.owner, inv.method);
            }
        }
        #endregion

        #region Destroy
        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add((obj, Time.time + t));

        static void RunDestroys()
        {
            foreach (var p in pendingDestroy.Where(p => Time.time >= p.due - 1e-5f).ToList())
            {
                pendingDestroy.Remove(p);
                if (p.obj.destroyed) continue;
                if (p.obj is GameObject g) DestroyNow(g);
                else if (p.obj is Component c && !(c is Transform))
                {
                    if (c is MonoBehaviour mb && mb.enabled && mb.awoken && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        /// <summary>
        /// Destroyed scripts get OnDisable here but never OnDestroy, unlike Unity, which sends
        /// OnDestroy to the scripts of destroyed objects that had been active. Components destroyed
        /// on their own likewise get no OnDestroy.
        /// </summary>
        static void DestroyNow(GameObject g)
        {
            var all = Subtree(g).ToList();
            foreach (var o in all.Where(o => o.inScene && o.activeInHierarchy)) Deactivate(o);
            g.transform.parentT?.children.Remove(g.transform);
            foreach (var o in all)
            {
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
                objects.Remove(o);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }
        #endregion

        #region Instantiate
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject src = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading; loading = true;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                foreach (var pair in map.Where(p => p.Key is Component).ToList())
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                copy.name = src.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
                else if (parent != null) { copy.transform.localPosition = src.transform.localPosition; }
            }
            finally { loading = wasLoading; }
            if (!loading && copy.inScene)
                foreach (var o in ActiveSubtree(copy)) Activate(o);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            bool was = buildingPrefab; buildingPrefab = false;
            var copy = new GameObject(src.name) { tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            buildingPrefab = was;
            if (src.transform is RectTransform)
            {
                copy.components[0] = new RectTransform { go = copy };
            }
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (var c in src.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentT = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }

        /// <summary>Copies what the engine serializes: engine components' state, and scripts' public or
        /// [SerializeField] fields; references into the cloned hierarchy point at the clones.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object) && t != null; t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            // Any other value is handed to the clone as the same reference, for example a
            // Dictionary or an instance of a [Serializable] class. Unity skips Dictionary fields
            // and gives the clone its own copy of a serializable class. Only arrays and generic
            // lists are copied here, one level deep.
            return v;
        }
        #endregion
    }
}
