// A plain stand-in for the Unity game engine, written from the calls the game's scripts make; it is
// not the engine. Nothing is drawn, played or simulated beyond what the scripts need: objects and
// components, the script life cycle called by reflection, coroutines, Invoke timers, scene loads
// through registered builders, input and screen set by the host, PlayerPrefs, WWW and the log.
// EngineHost is the host surface that example/ and tests use to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Runs the stand-in engine for example/ and tests: frames, scenes, input, screen and the log.
    /// Not part of the engine's API.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        private static readonly List<Component> deferred = new List<Component>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int buildDepth;
        private static string pendingLevel;
        private static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        private static string prefsFile;

        internal static double time;
        /// <summary>
        /// Timers and waits count as reached this close to their time: frame times are sums of
        /// float steps, so a 0.5 s wait at steps of 0.02 ends after exactly 25 frames.
        /// </summary>
        private const double Tolerance = 1e-5;
        internal static float deltaTime = 0.02f;
        internal static int frame;
        internal static int screenWidth = 1080;
        internal static int screenHeight = 1920;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Vector3 mousePosition;
        internal static bool mouseHeld, mouseWasHeld, mouseDown, mouseUp;
        internal static Touch[] touches = new Touch[0];

        /// <summary>
        /// Every Debug.Log / LogError / OpenURL / Quit / Vibrate line.
        /// </summary>
        public static List<string> Log { get; } = new List<string>();

        /// <summary>
        /// When true, log lines are also printed to the console.
        /// </summary>
        public static bool EchoLog { get; set; }

        public static bool QuitRequested { get; set; }

        /// <summary>
        /// Backs Application.internetReachability.
        /// </summary>
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// When set, PlayerPrefs are loaded from this file (if it exists) and PlayerPrefs.Save writes it.
        /// </summary>
        public static string PlayerPrefsFile
        {
            get => prefsFile;
            set
            {
                prefsFile = value;
                if (value != null)
                    PlayerPrefs.Load(value);
            }
        }

        /// <summary>
        /// Destroys every object (also kept ones and prefabs) without life-cycle calls, forgets scene
        /// builders and the PlayerPrefs file, clears PlayerPrefs, input, logs and pending loads, and
        /// puts time, screen, reachability and the loaded level name back to their start.
        /// </summary>
        public static void Reset()
        {
            DropAll();
            scenes.Clear();
            prefsFile = null;
            PlayerPrefs.DeleteAll();
            deltaTime = 0.02f;
            screenWidth = 1080;
            screenHeight = 1920;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>
        /// A relaunch: OnApplicationQuit on live behaviours, PlayerPrefs.Save(), then every object is
        /// gone (without life-cycle calls) and time starts again at 0. PlayerPrefs stay (reloaded from
        /// the file when one is named), and so do scene builders, screen and reachability.
        /// </summary>
        public static void Restart()
        {
            CallAll("OnApplicationQuit");
            PlayerPrefs.Save();
            DropAll();
            if (prefsFile != null)
                PlayerPrefs.Load(prefsFile);
        }

        private static void DropAll()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                    c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            deferred.Clear();
            buildDepth = 0;
            pendingLevel = null;
            pendingOps.Clear();
            keysDown.Clear();
            mousePosition = Vector3.zero;
            mouseHeld = mouseWasHeld = mouseDown = mouseUp = false;
            touches = new Touch[0];
            Log.Clear();
            QuitRequested = false;
            time = 0;
            frame = 0;
            Application.loadedLevelName = "";
        }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>
        /// Runs builder with Awake/OnEnable held back, then gives them, in creation order, to
        /// everything it created that is live and active, as a scene load does.
        /// </summary>
        public static void Build(Action builder)
        {
            buildDepth++;
            try
            {
                builder();
            }
            finally
            {
                buildDepth--;
            }
            if (buildDepth > 0)
                return;
            Component[] created = deferred.ToArray();
            deferred.Clear();
            foreach (Component c in created)
                Wake(c);
        }

        /// <summary>
        /// An asset object: no life-cycle calls, not found by Find, FindObjectOfType or raycasts,
        /// survives loads. Its children are assets too (parent them before adding components).
        /// </summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.prefab = true;
            return prefab;
        }

        /// <summary>
        /// One frame: pending level load, Time advances by dt, Start for not-yet-started components,
        /// FixedUpdate, physics step, Update, coroutines, Invoke timers, a level load requested during
        /// the frame, then input edges are cleared.
        /// </summary>
        public static void Frame(float dt = 0.02f)
        {
            RunLoad();
            frame++;
            time += dt;
            deltaTime = dt;
            mouseDown = mouseHeld && !mouseWasHeld;
            mouseUp = !mouseHeld && mouseWasHeld;

            foreach (Component c in Running())
            {
                if (c.awakeCalled && !c.startCalled && Runs(c))
                {
                    c.startCalled = true;
                    IEnumerator routine = Call(c, "Start") as IEnumerator;
                    if (routine != null && c is MonoBehaviour)
                        StartCoroutine((MonoBehaviour)c, routine);
                }
            }
            foreach (Component c in Running())
                if (c.startCalled && Runs(c))
                    Call(c, "FixedUpdate");
            Rigidbody2D.StepAll(dt);
            foreach (Component c in Running())
                if (c.startCalled && Runs(c))
                    Call(c, "Update");

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co))
                    Step(co);
            coroutines.RemoveAll(co => co.done);

            foreach (InvokeTimer timer in invokes.ToArray())
            {
                if (timer.dead || frame <= timer.frame || time + Tolerance < timer.due)
                    continue;
                if (timer.repeat < 0)
                    timer.dead = true;
                else
                    timer.due += timer.repeat;
                Call(timer.owner, timer.method);
            }
            invokes.RemoveAll(timer => timer.dead);

            RunLoad();
            keysDown.Clear();
            mouseWasHeld = mouseHeld;
            mouseDown = mouseUp = false;
        }

        public static void Frames(int n, float dt = 0.02f)
        {
            for (int i = 0; i < n; i++)
                Frame(dt);
        }

        public static void RunFor(float seconds, float dt = 0.02f) => Frames((int)Math.Round(seconds / dt), dt);

        /// <summary>
        /// Input.GetKeyDown(key) is true during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        /// <summary>
        /// The button-down and button-up edges are derived on the next frame.
        /// </summary>
        public static void SetMouse(Vector3 screenPos, bool held)
        {
            mousePosition = screenPos;
            mouseHeld = held;
        }

        /// <summary>
        /// Presses the mouse button for one frame and releases it on the next, running both frames.
        /// </summary>
        public static void Click(Vector3 screenPos)
        {
            SetMouse(screenPos, true);
            Frame();
            SetMouse(screenPos, false);
            Frame();
        }

        /// <summary>
        /// Kept until changed.
        /// </summary>
        public static void SetTouches(params Touch[] touches) => EngineHost.touches = touches;

        public static void SetScreen(int width, int height)
        {
            screenWidth = width;
            screenHeight = height;
        }

        /// <summary>
        /// Components on live, active-in-hierarchy objects; of Behaviours only the enabled ones.
        /// </summary>
        internal static IEnumerable<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in Running())
                if (c is T && Enabled(c))
                    found.Add((T)c);
            return found;
        }

        internal static void AddLog(string line)
        {
            Log.Add(line);
            if (EchoLog)
                Console.WriteLine(line);
        }

        /// <summary>
        /// A snapshot of the components on live, active-in-hierarchy objects, in creation order.
        /// </summary>
        internal static List<Component> Running()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject g in objects)
                if (g.IsLive && g.activeInHierarchy)
                    list.AddRange(g.components);
            return list;
        }

        private static bool Enabled(Component c) => !(c is Behaviour) || ((Behaviour)c).enabledSelf;

        private static bool Runs(Component c) => !c.destroyed && c.go.IsLive && c.go.activeInHierarchy && Enabled(c);

        internal static void CallAll(string method)
        {
            foreach (Component c in Running())
                if (!c.destroyed)
                    Call(c, method);
        }

        // ---- life cycle ----

        /// <summary>
        /// Awake once, then OnEnable when enabled, for a component of a live, active object; held
        /// back while a builder runs.
        /// </summary>
        internal static void Wake(Component c)
        {
            if (buildDepth > 0)
            {
                deferred.Add(c);
                return;
            }
            if (c.destroyed || !c.go.IsLive || !c.go.activeInHierarchy)
                return;
            if (!c.awakeCalled)
            {
                c.awakeCalled = true;
                Call(c, "Awake");
            }
            if (!c.destroyed && !c.enabledCalled && Enabled(c) && c.go.activeInHierarchy)
            {
                c.enabledCalled = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Disable(Component c)
        {
            if (!c.enabledCalled)
                return;
            c.enabledCalled = false;
            Call(c, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.enabledSelf)
                Disable(b);
            else if (b.awakeCalled)
                Wake(b);
        }

        /// <summary>
        /// Called after g's activeSelf or parent changed; was is its activeInHierarchy before.
        /// </summary>
        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (g.activeInHierarchy != was)
                SetTree(g, !was);
        }

        /// <summary>
        /// Wakes (on) or disables (off, also stopping coroutines) g and its active descendants.
        /// </summary>
        internal static void SetTree(GameObject g, bool on)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (on)
                {
                    Wake(c);
                }
                else
                {
                    Disable(c);
                    StopCoroutines(c, null);
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    SetTree(child.gameObject, on);
        }

        /// <summary>
        /// Stops the coroutines and Invoke timers of a destroyed component.
        /// </summary>
        internal static void Forget(Component c)
        {
            StopCoroutines(c, null);
            CancelInvokes(c, null);
        }

        /// <summary>
        /// Calls the instance method of that name (any visibility, walking base types) with no
        /// parameter, or with value when it takes one; nothing when there is none. Returns its result.
        /// </summary>
        internal static object Call(object target, string name, object value = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        // ---- coroutines ----

        /// <summary>
        /// Runs the routine at once up to its first yield, then each frame once its yield is over.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        /// <summary>
        /// which: null for all of owner's coroutines, else the IEnumerator it was started with or
        /// its Coroutine.
        /// </summary>
        internal static void StopCoroutines(Component owner, object which)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, owner) && (which == null || which == co || which == co.routine))
                    co.done = true;
        }

        /// <summary>
        /// Only on a later frame than the yield: null and unknown values wait one frame,
        /// WaitForSeconds until Time.time reaches it, the others until they are done.
        /// </summary>
        private static bool Ready(Coroutine co)
        {
            if (frame <= co.frame)
                return false;
            if (co.wait is WaitForSeconds)
                return time + Tolerance >= co.until;
            if (co.wait is AsyncOperation)
                return ((AsyncOperation)co.wait).isDone;
            if (co.wait is WWW)
                return ((WWW)co.wait).isDone;
            if (co.wait is Coroutine)
                return ((Coroutine)co.wait).done;
            return true;
        }

        /// <summary>
        /// Moves the coroutine on to its next yield; a yielded IEnumerator runs nested until done.
        /// </summary>
        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        co.done = true;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    co.stack.Push((IEnumerator)yielded);
                    continue;
                }
                co.wait = yielded;
                co.frame = frame;
                if (yielded is WaitForSeconds)
                    co.until = time + ((WaitForSeconds)yielded).seconds;
                return;
            }
        }

        // ---- Invoke ----

        private sealed class InvokeTimer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
            public int frame;
            public bool dead;
        }

        /// <summary>
        /// repeat &lt; 0: once. A timer fires on a later frame than the one it was set in.
        /// </summary>
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeTimer { owner = owner, method = method, due = time + delay, repeat = repeat, frame = frame });
        }

        internal static void CancelInvokes(Component owner, string method)
        {
            foreach (InvokeTimer timer in invokes)
                if (ReferenceEquals(timer.owner, owner) && (method == null || timer.method == method))
                    timer.dead = true;
        }

        // ---- scene loads ----

        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            pendingLevel = name;
            if (operation != null)
                pendingOps.Add(operation);
        }

        /// <summary>
        /// Destroys the live root objects not kept with DontDestroyOnLoad, sets loadedLevelName and
        /// builds the registered scene (logs the load when none is registered).
        /// </summary>
        private static void RunLoad()
        {
            if (pendingLevel == null)
                return;
            string name = pendingLevel;
            pendingLevel = null;
            AsyncOperation[] operations = pendingOps.ToArray();
            pendingOps.Clear();
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent is null && !g.prefab && !g.keep)
                    Object.Destroy(g);
            Application.loadedLevelName = name;
            Action builder;
            if (scenes.TryGetValue(name, out builder))
                Build(builder);
            else
                AddLog("LoadLevel " + name + " (no scene registered)");
            foreach (AsyncOperation operation in operations)
                operation.isDone = true;
        }
    }
}
