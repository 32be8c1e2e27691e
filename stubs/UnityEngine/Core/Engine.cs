// Stand-in for Unity's player loop (Unity engine replacement): the live scene objects, the component lifecycle
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy and scene loading.
// The host and the tests drive it one engine step at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public class InvokeEntry { public string Method; public float Due; public float Repeat; }
        class DestroyEntry { public Object Obj; public float Due; }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<DestroyEntry> destroyQueue = new List<DestroyEntry>();
        static readonly List<Task> pendingTasks = new List<Task>();
        static int? pendingScene;
        static readonly List<AsyncOperation> pendingSceneOps = new List<AsyncOperation>();

        /// <summary>Scene names by build index (the host's scene table fills it).</summary>
        public static string[] SceneNames = new string[0];
        /// <summary>Raised after a scene is loaded, with its build index: the host creates that scene's root scripts.</summary>
        public static Action<int> SceneLoaded;
        public static int LoadedScene { get; private set; } = -1;
        /// <summary>The length of one engine step in seconds (scaled by Time.timeScale).</summary>
        public static float StepSeconds = 1f / 30f;

        // ---------------- registry ----------------
        internal static void Register(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void Unregister(GameObject go) { roots.Remove(go); }
        internal static IEnumerable<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToList(); }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (var r in Roots())
                foreach (var go in Tree(r, true)) yield return go;
        }

        /// <summary>The objects active in the hierarchy: an inactive object's subtree is not walked.</summary>
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (var r in Roots())
                foreach (var go in Tree(r, false)) yield return go;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go, bool includeInactive)
        {
            if (go.destroyed || (!includeInactive && !go.activeSelfFlag)) yield break;
            yield return go;
            foreach (var c in go.transformRef.children.ToList())
                foreach (var g in Tree(c.gameObjectRef, includeInactive)) yield return g;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (typeof(GameObject) == type) return ActiveObjects().Cast<Object>().ToList();
            return ActiveObjects().SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToList();
        }

        // ---------------- lifecycle ----------------
        static List<MonoBehaviour> loading;
        /// <summary>True while BuildScene makes a scene's objects.</summary>
        internal static bool BuildingScene { get { return loading != null; } }

        internal static void ComponentAdded(Component c)
        {
            if (c is Collider collider) Physics.Register(collider);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (loading != null) loading.Add(mb);
                else if (c.gameObjectRef.activeInHierarchy) Activate(mb);
            }
        }

        /// <summary>Builds a scene's objects: components added inside the action wake (Awake, OnEnable) only once all
        /// of them exist, in the order they were added, as in a loaded scene.</summary>
        public static void BuildScene(Action build)
        {
            var outer = loading;
            loading = new List<MonoBehaviour>();
            var added = loading;
            try { build(); }
            finally { loading = outer; }
            foreach (var mb in added)
                if (!mb.destroyed && mb.gameObjectRef.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            Awaken(mb);
            if (mb.enabledFlag && !mb.enabledCalled && !mb.destroyed && mb.gameObjectRef.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        /// <summary>Runs Awake once.</summary>
        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
            if (stopCoroutines) StopCoroutines(mb, c => true);
        }

        static readonly HashSet<GameObject> changingActive = new HashSet<GameObject>();

        /// <summary>True while the object is being activated or deactivated (Unity refuses SetActive on it then).</summary>
        internal static bool ChangingActive(GameObject go) { return changingActive.Contains(go); }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            // The object itself has just changed its own flag (so Tree would skip it when it turns inactive); below it,
            // the objects that are active themselves change with it.
            var changing = go.transformRef.children.SelectMany(c => Tree(c.gameObjectRef, false)).Prepend(go).ToList();
            foreach (var g in changing) changingActive.Add(g);
            try
            {
                foreach (var g in changing)
                    foreach (var c in g.components.ToList())
                        if (c is MonoBehaviour mb && !mb.destroyed)
                        {
                            if (nowActive) Activate(mb); else Deactivate(mb, true);
                        }
            }
            finally { foreach (var g in changing) changingActive.Remove(g); }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.gameObjectRef == null || !mb.gameObjectRef.activeInHierarchy) return;
            if (mb.enabledFlag) Activate(mb); else Deactivate(mb, false);
        }

        // ---------------- destroy ----------------
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj.destroyQueued && t <= 0f) return;
            obj.destroyQueued = true;
            destroyQueue.Add(new DestroyEntry { Obj = obj, Due = Time.time + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChangedForDestroy(go);
                foreach (var child in go.transformRef.children.ToList()) DestroyNow(child.gameObjectRef);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                if (go.transformRef.parentRef != null) go.transformRef.parentRef.children.Remove(go.transformRef);
                roots.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObjectRef);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) Deactivate(mb, true);
                DestroyComponent(c);
                c.gameObjectRef?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void ActiveChangedForDestroy(GameObject go)
        {
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb) Deactivate(mb, true);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                mb.invokes.Clear();
                if (mb.awoken) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            if (c is Collider collider) Physics.Unregister(collider);
            c.OnDestroyInternal();
            c.destroyed = true;
        }

        // ---------------- the step ----------------
        /// <summary>Runs one engine step of the given length (default StepSeconds).</summary>
        public static void Step(float seconds = -1f)
        {
            // Each step moves game time forward by a fixed length, either the given one or
            // StepSeconds. In Unity, a frame's length instead follows the real time that has
            // passed.
            if (seconds < 0f) seconds = StepSeconds;
            Time.Advance(seconds);
            // The step blocks until the tracked tasks finish, for at most 15 seconds, and drops
            // their exceptions. Unity never holds a frame for a web request; its result arrives in
            // whatever later frame it completes in.
            WaitForPendingTasks();
            NetworkLoop.Step();

            foreach (var mb in behaviours.ToList())
                if (!mb.started && !mb.destroyed && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    object r = Call(mb, "Start");
                    if (r is IEnumerator e) StartCoroutine(mb, e, null);
                }

            // FixedUpdate and the physics simulation run exactly once per step here. Unity runs
            // them zero or several times per frame so that they keep pace with its fixed timestep.
            RunPhase("FixedUpdate");
            Physics.Simulate();
            RunPhase("Update");
            RunInvokes();
            RunCoroutines(false);
            NavMeshLoop.Step();
            AnimationEvents.Step();
            RunPhase("LateUpdate");
            RunCoroutines(true);
            RunDestroyQueue();
            if (pendingScene.HasValue) DoLoadScene();
            PlayerPrefs.Flush();
        }

        /// <summary>Runs engine steps until the given game time (seconds) has passed.</summary>
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-4f;
            while (Time.unscaledTime < end) Step();
        }

        static void RunPhase(string method)
        {
            foreach (var mb in behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && HasMethod(mb.GetType(), method)) Call(mb, method);
        }

        static void RunInvokes()
        {
            foreach (var mb in behaviours.ToList())
            {
                if (mb.destroyed || mb.invokes.Count == 0) continue;
                foreach (var inv in mb.invokes.ToList())
                {
                    if (inv.Due > Time.time || !mb.invokes.Contains(inv)) continue;
                    if (inv.Repeat > 0f) inv.Due += inv.Repeat; else mb.invokes.Remove(inv);
                    if (!mb.destroyed && (inv.Repeat <= 0f || mb.isActiveAndEnabled)) CallByName(mb, inv.Method, null, false, false);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            if (FindMethod(mb.GetType(), method, false) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            mb.invokes.Add(new InvokeEntry { Method = method, Due = Time.time + time, Repeat = repeat });
        }

        static void RunDestroyQueue()
        {
            foreach (var d in destroyQueue.Where(x => x.Due <= Time.time + 1e-6f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Obj);
            }
        }

        // ---------------- tasks (WWW) ----------------
        /// <summary>Tracks outside work (an HTTP request) that the next engine step waits for, so results arrive in order.</summary>
        public static void TrackTask(Task task) { lock (pendingTasks) pendingTasks.Add(task); }

        static void WaitForPendingTasks()
        {
            Task[] tasks;
            lock (pendingTasks) { tasks = pendingTasks.ToArray(); pendingTasks.Clear(); }
            if (tasks.Length > 0)
                try { Task.WaitAll(tasks, TimeSpan.FromSeconds(15)); } catch (Exception) { }
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            var co = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            if (owner.gameObjectRef == null || !owner.gameObjectRef.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.Done = true;
                return co;
            }
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var co in mb.coroutines.Where(which).ToList()) End(co);
            mb.coroutines.RemoveAll(co => co.Done);
        }

        static void Finish(Coroutine co)
        {
            End(co);
            co.Owner.coroutines.Remove(co);
        }

        // A coroutine that ends leaves the engine's list at the next pass over it (RunCoroutines).
        static void End(Coroutine co)
        {
            co.Done = true;
            if (co.Child != null && !co.Child.Done) Finish(co.Child);
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.Done) { Finish(co); return; }
            object y = co.Routine.Current;
            co.Waiting = y;
            co.ResumeAt = 0f;
            co.Child = null;
            co.StartedFrame = Time.frameCount;
            if (y is WaitForSeconds ws) co.ResumeAt = Time.time + ws.seconds;
            else if (y is Coroutine c) co.Child = c;
            else if (y is IEnumerator e && !(y is Coroutine))
                co.Child = StartCoroutine(co.Owner, e, null);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.Waiting;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (co.StartedFrame == Time.frameCount) return false;
            if (y is WaitForSeconds) return Time.time >= co.ResumeAt - 1e-6f;
            if (co.Child != null) return co.Child.Done;
            if (y is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            coroutines.RemoveAll(co => co.Done);
            foreach (var co in coroutines.ToList())
            {
                if (co.Done || co.Owner.destroyed) continue;
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        // ---------------- messages by name ----------------
        static readonly System.Collections.Concurrent.ConcurrentDictionary<(Type, string), MethodInfo[]> methodCache = new System.Collections.Concurrent.ConcurrentDictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var known)) return known;
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name), out var found)) return found;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
                found = list.ToArray();
                methodCache[(type, name)] = found;
                return found;
            }
        }

        internal static bool HasMethod(Type type, string name) { return Methods(type, name).Length > 0; }

        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var ms = Methods(type, name);
            if (withArg) return ms.FirstOrDefault(m => m.GetParameters().Length == 1) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            return ms.FirstOrDefault(m => m.GetParameters().Length == 0) ?? ms.FirstOrDefault(m => m.GetParameters().All(p => p.IsOptional));
        }

        /// <summary>Calls a lifecycle message if the behaviour has it; exceptions are logged, as Unity does.</summary>
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == args.Length);
            if (m == null) return null;
            return InvokeLogged(mb, m, args);
        }

        /// <summary>Calls an engine message on any object (a ScriptableObject's Awake/OnEnable).</summary>
        internal static object CallMessage(object target, string name)
        {
            var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return m == null ? null : InvokeLogged(target, m, new object[0]);
        }

        static object InvokeLogged(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        /// <summary>Calls a method by name (Invoke, StartCoroutine(string), SendMessage); returns its result.</summary>
        internal static object CallByName(MonoBehaviour mb, string name, object value, bool withArg, bool needResult)
        {
            var m = FindMethod(mb.GetType(), name, withArg);
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : ps.Length == 1 && withArg ? new[] { ConvertArg(value, ps[0].ParameterType) } : ps.Select(p => p.DefaultValue).ToArray();
            return InvokeLogged(mb, m, args);
        }

        static object ConvertArg(object value, Type t)
        {
            if (value == null || t.IsInstanceOfType(value)) return value;
            try { return Convert.ChangeType(value, t); } catch { return value; }
        }

        internal static bool SendMessageTo(GameObject go, string name, object value, bool withArg)
        {
            bool received = false;
            foreach (var c in go.components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && FindMethod(mb.GetType(), name, withArg) != null)
                {
                    received = true;
                    CallByName(mb, name, value, withArg, false);
                }
            }
            return received;
        }

        /// <summary>Sends a lifecycle or engine message (OnTriggerEnter, OnLevelWasLoaded ...) to every behaviour on an object.</summary>
        internal static void Message(GameObject go, string name, object arg)
        {
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken)
                {
                    var m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1))
                         ?? Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
                    if (m == null) continue;
                    object r = InvokeLogged(mb, m, m.GetParameters().Length == 1 ? new[] { arg } : new object[0]);
                    if (r is IEnumerator e) StartCoroutine(mb, e, null);
                }
        }

        // ---------------- scenes ----------------
        internal static AsyncOperation LoadScene(int index)
        {
            if (index < 0 || (SceneNames.Length > 0 && index >= SceneNames.Length))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            pendingScene = index;
            var op = new AsyncOperation();
            pendingSceneOps.Add(op);
            return op;
        }

        internal static int SceneIndex(string name)
        {
            for (int i = 0; i < SceneNames.Length; i++) if (SceneNames[i] == name) return i;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return -1;
        }

        /// <summary>Loads a scene at once (the host's start and the tests use this; the game's loads happen at the end of a step).</summary>
        public static void LoadSceneNow(int index)
        {
            pendingScene = index;
            DoLoadScene();
        }

        static void DoLoadScene()
        {
            int index = pendingScene.Value;
            pendingScene = null;
            foreach (var r in roots.ToList())
                if (!r.dontDestroyOnLoad) DestroyNow(r);
            foreach (var d in destroyQueue.ToList()) if (d.Obj.destroyed) destroyQueue.Remove(d);
            LoadedScene = index;
            Time.LevelLoaded();
            SceneLoaded?.Invoke(index);
            foreach (var op in pendingSceneOps) op.Complete();
            pendingSceneOps.Clear();
            foreach (var go in AllObjects().Where(g => g.activeInHierarchy).ToList()) Message(go, "OnLevelWasLoaded", index);
        }

        /// <summary>Destroys everything and restarts time: a fresh scene for a test.</summary>
        public static void Reset()
        {
            Application.ResetLog();
            foreach (var r in roots.ToList()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); pendingSceneOps.Clear();
            lock (pendingTasks) pendingTasks.Clear();
            pendingScene = null;
            LoadedScene = -1;
            Time.Restart();
            Physics.ResetWorld();
            NetworkLoop.Reset();
            NavMeshLoop.Reset();
            AnimationEvents.Reset();
            Touchscreen.Position = Vector2.zero;
            Touchscreen.Down = false;
        }

        /// <summary>Sends OnApplicationQuit and saves PlayerPrefs, as Unity does on quitting.</summary>
        public static void Quit()
        {
            foreach (var go in AllObjects().ToList()) Message(go, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        /// <summary>The live components of a type in the scene, also on inactive objects (for the host's commands).</summary>
        public static List<Component> Components(Type type, bool includeInactive)
        {
            return AllObjects().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();
        }
    }
}
