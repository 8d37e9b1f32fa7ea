// Host side of the stand-in for the Unity engine (not a Unity type): the player loop that the Player and the
// tests drive (fixed frames of 1/60 s), the settings they give the engine, and what the engine records for
// them to read (log lines, errors, HTTP requests, Quit/OpenURL). Engine state shared by the other files lives
// here too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameStep = 1f / 60f;

        static string resourcesRoot;
        static int randomSeed;

        // Settings.

        // Folder that Resources.Load reads (default: <AppContext.BaseDirectory>/Resources).
        public static string ResourcesRoot
        {
            get { return resourcesRoot; }
            set
            {
                resourcesRoot = value;
                Resources.ClearCache();
            }
        }

        // Folder returned by Application.persistentDataPath and dataPath (created on use).
        public static string PersistentDataPath { get; set; }

        // Called with the scene name at the end of the frame in which Application.LoadLevel(Async) was called,
        // after the old scene's objects (except DontDestroyOnLoad ones) are destroyed: builds that scene.
        public static Action<string> SceneLoader { get; set; }

        public static int RandomSeed
        {
            get { return randomSeed; }
            set
            {
                randomSeed = value;
                Random.generator = new System.Random(value);
            }
        }

        // Records.

        public static List<string> Log { get; } = new List<string>();
        public static List<string> Errors { get; } = new List<string>();
        public static List<WwwRequest> Requests { get; } = new List<WwwRequest>();
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static bool QuitRequested { get; internal set; }

        // Engine state.

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(double time, Object obj)> timedDestroys = new List<(double, Object)>();
        static string levelToLoad;
        static readonly List<AsyncOperation> levelOperations = new List<AsyncOperation>();

        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static int frameCount;
        internal static double gameTime;
        internal static double realTime;
        internal static float timeScale = 1f;
        internal static bool inEndOfFrame;
        internal static string loadedLevelName = "";
        internal static int targetFrameRate = -1;
        internal static bool logEnabled = true;

        static Host()
        {
            SetDefaults();
        }

        static void SetDefaults()
        {
            ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
            PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn", "PersistentData");
            SceneLoader = null;
            RandomSeed = 0;
        }

        // One frame: pending Starts, FixedUpdate, Update, coroutines and invokes that are due, LateUpdate,
        // then the end of the frame (destroys, WaitForEndOfFrame, destroys made meanwhile, scene loads).
        // What a host call (a tap) destroyed between frames is gone first, as if it came in the last Update.
        public static void Step()
        {
            ProcessDestroys();
            frameCount++;
            gameTime += FrameStep * timeScale;
            realTime += FrameStep;

            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b is MonoBehaviour mb && !mb.started && mb.isLive)
                {
                    mb.started = true;
                    if (Messages.Call(mb, "Start") is IEnumerator routine && mb.gameObject.activeInHierarchy)
                        mb.StartCoroutine(routine);
                }
            }

            SendToStarted("FixedUpdate");
            ResumeCoroutines(c => c.ReadyInFixedUpdate());
            SendToStarted("Update");
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b is NavMeshAgent agent && agent.isLive)
                    agent.Move();
            }
            ResumeCoroutines(c => c.ReadyInFrame());
            RunInvokes();
            SendToStarted("LateUpdate");

            inEndOfFrame = true;
            ProcessDestroys(); // destroyed objects are gone before rendering, so before WaitForEndOfFrame resumes
            ResumeCoroutines(c => c.ReadyAtEndOfFrame());
            ProcessDestroys();
            LoadPendingLevel();
            inEndOfFrame = false;
            keysDown.Clear();
        }

        // Presses a key (the device's Back button is Escape): Input.GetKeyDown sees it during the next frame.
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
                Step();
        }

        // Runs frames for that many unscaled seconds.
        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameStep - 1e-4));
        }

        // Runs frames until done() is true (checked before each frame) or maxSeconds of frames have run.
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            int frames = (int)Math.Ceiling(maxSeconds / FrameStep - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                if (done())
                    return true;
                Step();
            }
            return done();
        }

        // Destroys every object (sending OnDisable/OnDestroy) and puts time, records and settings back to
        // their start values.
        public static void Reset()
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.transform.parentTransform == null)
                    DestroyNow(go);
            }
            sceneObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            levelToLoad = null;
            levelOperations.Clear();
            keysDown.Clear();
            frameCount = 0;
            gameTime = 0;
            realTime = 0;
            timeScale = 1f;
            inEndOfFrame = false;
            loadedLevelName = "";
            targetFrameRate = -1;
            logEnabled = true;
            Log.Clear();
            Errors.Clear();
            Requests.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            SetDefaults();
        }

        static void SendToStarted(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b is MonoBehaviour mb && mb.started && mb.isLive)
                    Messages.Call(mb, message);
            }
        }

        static void ResumeCoroutines(Predicate<Coroutine> ready)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !ready(c))
                    continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    c.done = true;
                else
                    c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (!invokes.Contains(invocation))
                    continue;
                if (invocation.owner.destroyed)
                {
                    invokes.Remove(invocation);
                    continue;
                }
                if (gameTime < invocation.time - 1e-6)
                    continue;
                if (invocation.repeatRate > 0f)
                    invocation.time += invocation.repeatRate;
                else
                    invokes.Remove(invocation);
                var method = Messages.Find(invocation.owner.GetType(), invocation.methodName, false);
                if (method == null)
                    Error("Trying to Invoke method: " + invocation.owner.GetType().Name + "." + invocation.methodName + " couldn't be called.");
                else
                    Messages.Invoke(invocation.owner, method, null);
            }
        }

        internal static void StopCoroutines(Behaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.owner, owner) && (which == null || which(c)))
                    c.done = true;
            }
        }

        // Scene objects.

        internal static List<GameObject> SceneObjects()
        {
            return sceneObjects;
        }

        internal static void AddToScene(GameObject go)
        {
            go.inScene = true;
            sceneObjects.Add(go);
            foreach (Transform child in go.transform.children)
                AddToScene(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive && !wasActive)
                GameObject.Activate(go);
            else if (wasActive && !isActive)
                GameObject.Deactivate(go);
        }

        // Destroy.

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (Object.IsNull(obj))
                return;
            if (delay > 0f)
                timedDestroys.Add((gameTime + delay, obj));
            else if (!destroyQueue.Contains(obj))
                destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            for (int i = timedDestroys.Count - 1; i >= 0; i--)
            {
                if (gameTime >= timedDestroys[i].time - 1e-6)
                {
                    QueueDestroy(timedDestroys[i].obj, 0f);
                    timedDestroys.RemoveAt(i);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch)
                    DestroyNow(obj);
            }
            sceneObjects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    GameObject.Deactivate(go);
                DestroyTree(go);
                go.transform.SetParentRaw(null);
            }
            else if (obj is Transform)
                Error("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                DestroyComponent(c);
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c is Behaviour b)
            {
                b.Disable();
                StopCoroutines(b, null);
                if (b.awoken)
                    Messages.Call(b, "OnDestroy");
                if (b is MonoBehaviour mb)
                    invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
            c.destroyed = true;
        }

        // Scene loads.

        internal static void RequestLevel(string name, AsyncOperation operation)
        {
            levelToLoad = name;
            if (operation != null)
                levelOperations.Add(operation);
        }

        static void LoadPendingLevel()
        {
            if (levelToLoad == null)
                return;
            string name = levelToLoad;
            levelToLoad = null;
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.transform.parentTransform == null && !go.keepOnLoad)
                    DestroyNow(go);
            }
            ProcessDestroys();
            loadedLevelName = name;
            Debug.Log("Loading level " + name);
            try
            {
                SceneLoader?.Invoke(name);
            }
            catch (Exception e)
            {
                Exception(e);
            }
            foreach (AsyncOperation operation in levelOperations)
                operation.isDone = true;
            levelOperations.Clear();
        }

        // Logging: stdout for logs, stderr for errors; every line is kept in Log, errors also in Errors.

        internal static void Write(string line, bool error)
        {
            if (error)
                Errors.Add(line);
            if (!logEnabled)
                return;
            Log.Add(line);
            if (error)
                Console.Error.WriteLine(line);
            else
                Console.Out.WriteLine(line);
        }

        internal static void Error(string line)
        {
            Write(line, true);
        }

        internal static void Exception(Exception e)
        {
            Write(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace, true);
        }
    }

    // One HTTP request made through WWW, as sent (after GAME_SERVER redirection).
    public sealed class WwwRequest
    {
        public string Url;
        public string Method;                       // "GET" or "POST"
        public Dictionary<string, string> Fields;   // the WWWForm fields, null without a form
        public string Body;                         // the posted body as text, null for GET
        public Dictionary<string, string> Headers;  // the headers given (form or explicit)
    }
}
