// Part of the stand-in for the Unity engine: the frame driver (Engine), lifecycle messages, scenes, SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Driver used by the host and the tests; not part of Unity.
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// This stub has no FixedUpdate or collision messages, so such methods are never called,
        /// unlike Unity, which sends FixedUpdate on a fixed timestep.
        /// </summary>
        enum Msg { Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnTriggerEnter, OnTriggerExit, OnApplicationQuit }
        const int MsgCount = 11;

        class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public long seq; }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<GameObject> prefabs = new List<GameObject>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOp;
        static long invokeSeq;
        internal static bool building;

        // Exceptions thrown by game code inside messages, invokes and coroutines (logged, then the frame goes on).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static IList<GameObject> Objects { get { return scene.FindAll(g => !g.destroyed).AsReadOnly(); } }
        public static string ActiveScene { get; private set; }
        internal static List<GameObject> SceneList { get { return scene; } }

        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        public static void Start(string sceneName)
        {
            Reset();
            ActiveScene = sceneName;
            Build(sceneName);
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < n; i++) Step();
        }

        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        public static void Quit()
        {
            foreach (GameObject g in scene.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour && c.awoken && !c.IsDead) Send(c, Msg.OnApplicationQuit, null);
            }
        }

        public static void Reset()
        {
            foreach (GameObject g in scene.ToArray())
                if (!g.destroyed && g.tr.par == null) DestroyGameObject(g, true);
            foreach (GameObject g in prefabs.ToArray())
                if (!g.destroyed && g.tr.par == null) DestroyGameObject(g, false);
            scene.Clear(); prefabs.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); asyncOps.Clear();
            pendingScene = null; pendingOp = null; ActiveScene = null; building = false;
            Time.Reset(); Input.Reset(); GUI.Reset(); Physics.Reset(); Camera.Reset();
            UnityEngine.Advertisements.Advertisement.Reset(); Social.Reset(); UnityEngine.Analytics.Analytics.Events.Clear();
            Debug.Logged.Clear(); Exceptions.Clear();
        }

        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            ForEachBehaviour(Msg.Start);
            ForEachBehaviour(Msg.Update);
            RunInvokes();
            RunCoroutines();
            // Physics runs after Update, invokes and coroutines, so trigger messages reach scripts
            // later in the same frame; in Unity, physics and its trigger messages come before
            // Update.
            Physics.Step();
            ForEachBehaviour(Msg.LateUpdate);
            GUI.BeginPass();
            // OnGUI is sent once per frame here, whereas Unity can call it several times a frame,
            // once for each GUI event such as layout and repaint.
            ForEachBehaviour(Msg.OnGUI);
            UnityEngine.Advertisements.Advertisement.EndOfFrame();
            RunDestroys();
            RunSceneLoad();
        }

        // ---- objects and lifecycle ----

        internal static void Register(GameObject g)
        {
            if (g.isPrefab) prefabs.Add(g); else scene.Add(g);
            g.inScene = !g.isPrefab;
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var l = new List<GameObject>();
            AddSubtree(root.tr, l);
            return l;
        }
        static void AddSubtree(Transform t, List<GameObject> l)
        {
            l.Add(t.go);
            foreach (Transform k in t.kids.ToArray()) AddSubtree(k, l);
        }

        static bool Live(GameObject g) { return !g.destroyed && !g.isPrefab && g.activeInHierarchy; }

        internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
        {
            var l = new List<KeyValuePair<GameObject, bool>>();
            foreach (GameObject g in Subtree(root)) l.Add(new KeyValuePair<GameObject, bool>(g, Live(g)));
            return l;
        }

        internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (var kv in before)
            {
                GameObject g = kv.Key;
                bool now = Live(g);
                if (now == kv.Value) continue;
                if (now)
                {
                    foreach (Component c in g.components.ToArray()) Activate(c);
                }
                else
                {
                    foreach (Coroutine co in coroutines) if (co.owner.go == g) co.done = true;
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Collider) ((Collider)c).gen++;
                        Deactivate(c);
                    }
                }
            }
        }

        internal static void ParentChanged(GameObject g, List<KeyValuePair<GameObject, bool>> before)
        {
            bool toPrefab = g.tr.root.go.isPrefab;
            if (toPrefab != g.isPrefab)
            {
                foreach (GameObject x in Subtree(g))
                {
                    if (toPrefab) scene.Remove(x); else prefabs.Remove(x);
                    x.isPrefab = toPrefab;
                    Register(x);
                }
            }
            ApplyActiveChanges(before);
        }

        internal static void ComponentAdded(Component c)
        {
            Activate(c);
        }

        // Awake (once) then OnEnable, for a component of a live object; deferred while a scene is built.
        internal static void Activate(Component c)
        {
            if (building || c.IsDead || !Live(c.go)) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, Msg.Awake, null);
                if (c.IsDead || !Live(c.go)) return;
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c.enableCalled)
            {
                c.enableCalled = true;
                Send(c, Msg.OnEnable, null);
            }
        }

        internal static void Deactivate(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            Send(c, Msg.OnDisable, null);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled) Activate(b);
            else Deactivate(b);
        }

        static void Sweep(IEnumerable<GameObject> objs)
        {
            foreach (GameObject g in objs)
                if (Live(g)) foreach (Component c in g.components.ToArray()) Activate(c);
        }
        internal static void ActivateTree(GameObject root) { Sweep(Subtree(root)); }

        // ---- messages ----

        static MethodInfo[] Messages(Type t)
        {
            MethodInfo[] ms;
            if (messageCache.TryGetValue(t, out ms)) return ms;
            ms = new MethodInfo[MsgCount];
            if (typeof(MonoBehaviour).IsAssignableFrom(t))
            {
                for (int i = 0; i < MsgCount; i++)
                {
                    string n = ((Msg)i).ToString();
                    Type[] args = i == (int)Msg.OnTriggerEnter || i == (int)Msg.OnTriggerExit ? new[] { typeof(Collider) } : Type.EmptyTypes;
                    for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                    {
                        MethodInfo m = k.GetMethod(n, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
                        if (m != null) { ms[i] = m; break; }
                    }
                }
            }
            messageCache[t] = ms;
            return ms;
        }

        static void Send(Component c, Msg msg, object arg)
        {
            MethodInfo m = Messages(c.GetType())[(int)msg];
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, arg == null ? null : new[] { arg });
                if (msg == Msg.Start && r is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void SendTrigger(GameObject g, bool enter, Collider other)
        {
            if (!Live(g)) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour && c.awoken && !c.IsDead) Send(c, enter ? Msg.OnTriggerEnter : Msg.OnTriggerExit, other);
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        static void ForEachBehaviour(Msg msg)
        {
            foreach (GameObject g in scene.ToArray())
            {
                if (!Live(g)) continue;
                // Components are only removed at the end of the frame, so an index walk is safe here.
                for (int i = 0; i < g.components.Count; i++)
                {
                    Component c = g.components[i];
                    if (!c.enableCalled || !(c is MonoBehaviour) || c.IsDead) continue;
                    if (!Live(g)) break;
                    if (msg == Msg.Start)
                    {
                        if (c.started || !c.awoken) continue;
                        c.started = true;
                    }
                    else if (!c.started) continue;
                    if (Messages(c.GetType())[(int)msg] != null) Send(c, msg, null);
                }
            }
        }

        internal static MethodInfo FindMethod(Type t, string name, int argCount)
        {
            string key = t.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type k = t; k != null && found == null; k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
            methodCache[key] = found;
            return found;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.t + Math.Max(0f, time), seq = invokeSeq++ });
        }
        internal static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(e => e.owner == (object)owner);
        }

        static void RunInvokes()
        {
            var due = invokes.FindAll(e => e.due <= Time.t + 1e-9);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
            foreach (InvokeEntry e in due)
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.IsDead) { invokes.Remove(e); continue; }
                invokes.Remove(e);
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); continue; }
                try { m.Invoke(e.owner, null); }
                catch (TargetInvocationException x) { Report(x.InnerException); }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.IsDead || !Live(owner.go))
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            StepCoroutine(co);
            return co;
        }

        static void StepCoroutine(Coroutine co)
        {
            co.lastStepFrame = Time.frameCount;
            co.waitCustom = null; co.waitCoroutine = null; co.waitOp = null; co.resumeAt = 0;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is WaitForSeconds) { co.resumeAt = Time.t + ((WaitForSeconds)cur).seconds - 1e-9; return; }
                if (cur is CustomYieldInstruction)
                {
                    var w = (CustomYieldInstruction)cur;
                    bool wait;
                    try { wait = w.keepWaiting; } catch (Exception e) { Report(e); co.done = true; return; }
                    if (wait) co.waitCustom = w;
                    return;
                }
                if (cur is Coroutine) { if (!((Coroutine)cur).done) co.waitCoroutine = (Coroutine)cur; return; }
                if (cur is AsyncOperation) { if (!((AsyncOperation)cur).isDone) co.waitOp = (AsyncOperation)cur; return; }
                if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.IsDead || !Live(co.owner.go)) { co.done = true; continue; }
                if (co.lastStepFrame == Time.frameCount || Time.t < co.resumeAt) continue;
                if (co.waitCoroutine != null && !co.waitCoroutine.done) continue;
                if (co.waitOp != null && !co.waitOp.isDone) continue;
                if (co.waitCustom != null)
                {
                    bool wait;
                    try { wait = co.waitCustom.keepWaiting; } catch (Exception e) { Report(e); co.done = true; continue; }
                    if (wait) continue;
                }
                StepCoroutine(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object o) { destroyQueue.Add(o); }

        static void RunDestroys()
        {
            if (destroyQueue.Count == 0) return;
            var due = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in due) DestroyNow(o);
            scene.RemoveAll(g => g.destroyed);
            prefabs.RemoveAll(g => g.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject) DestroyGameObject((GameObject)o, true);
            else if (o is Component) DestroyComponent((Component)o);
            else o.destroyed = true;
        }

        static void DestroyGameObject(GameObject g, bool messages)
        {
            if (g.destroyed) return;
            List<GameObject> sub = Subtree(g);
            if (messages && !g.isPrefab)
            {
                foreach (GameObject x in sub)
                    foreach (Component c in x.components.ToArray())
                        Deactivate(c);
                foreach (GameObject x in sub)
                    foreach (Component c in x.components.ToArray())
                        if (c.awoken && c is MonoBehaviour) Send(c, Msg.OnDestroy, null);
            }
            if (g.destroyed) return;
            if (g.tr.par != null) g.tr.par.kids.Remove(g.tr);
            foreach (GameObject x in sub)
            {
                x.destroyed = true;
                foreach (Component c in x.components) c.destroyed = true;
            }
            foreach (Coroutine co in coroutines) if (co.owner.go.destroyed) co.done = true;
            invokes.RemoveAll(e => e.owner.IsDead);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
            if (c.go == null || c.go.destroyed) { c.destroyed = true; return; }
            Deactivate(c);
            if (c.awoken && c is MonoBehaviour) Send(c, Msg.OnDestroy, null);
            c.destroyed = true;
            c.go.components.Remove(c);
            foreach (Coroutine co in coroutines) if (co.owner == (object)c) co.done = true;
            invokes.RemoveAll(e => e.owner == (object)c);
        }

        // ---- scenes ----

        internal static void RequestLoad(string name) { pendingScene = name; }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            asyncOps.Add(op);
            return op;
        }

        static void RunSceneLoad()
        {
            foreach (AsyncOperation op in asyncOps.ToArray())
            {
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (pendingScene == null)
                {
                    asyncOps.Remove(op);
                    pendingScene = op.scene;
                    pendingOp = op;
                }
            }
            if (pendingScene == null) return;
            string name = pendingScene;
            AsyncOperation done = pendingOp;
            pendingScene = null; pendingOp = null;
            LoadNow(name);
            if (done != null) { done.progress = 1f; done.isDone = true; }
        }

        static void LoadNow(string name)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject g in scene.ToArray())
                if (!g.destroyed && g.tr.par == null && !g.keepOnLoad) DestroyGameObject(g, true);
            // Prefabs belong to the scene that built them; the next builder makes its own.
            foreach (GameObject g in prefabs.ToArray())
                if (!g.destroyed && g.tr.par == null) DestroyGameObject(g, false);
            prefabs.Clear();
            scene.RemoveAll(g => g.destroyed);
            destroyQueue.RemoveAll(o => o.IsDead);
            ActiveScene = name;
            Time.levelStart = Time.t;
            Build(name);
        }

        static void Build(string name)
        {
            Action b;
            if (!builders.TryGetValue(name, out b)) throw new ArgumentException("No scene builder registered for '" + name + "'");
            building = true;
            try { b(); }
            finally { building = false; }
            Sweep(scene.ToArray());
            // The load ends its frame: objects destroyed in Awake go before any Start.
            RunDestroys();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        /// <summary>
        /// The mode argument is ignored and LoadSceneMode has only Single, so the additive loading
        /// Unity supports is not available; every load replaces the scene.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.RequestLoadAsync(sceneName); }
    }
}

namespace UnityEngine
{
    // Scene loads: progress rises 0.3 a frame to 0.9, then the load happens at the end of the next frame.
    public class AsyncOperation
    {
        internal string scene;
        /// <summary>
        /// Unlike Unity, there is no allowSceneActivation or completed event here, so a load cannot
        /// be held back at 0.9, and callers learn that it has ended only by polling isDone or
        /// yielding the operation.
        /// </summary>
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal AsyncOperation() { }
    }
}
