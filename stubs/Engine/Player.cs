// Stand-in for the Unity player loop: the caller-driven frame, level registry, input and reset (no Unity equivalent).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal struct PendingDestroy { public Object obj; public double due; }
        internal struct PendingInvoke { public MonoBehaviour owner; public string method; public double due; }
        internal static bool Due(double due) { return due <= Time.now + 1e-6; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
        internal static readonly List<KeyValuePair<string, AsyncOperation>> levelQueue = new List<KeyValuePair<string, AsyncOperation>>();
        internal static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
        internal static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();
        internal static bool inFrame, buildingTemplate, tapNext, tapNow;

        /// <summary>The folder Resources.Load reads.</summary>
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>Exceptions the engine caught in scripts (Unity logs them and goes on); also printed.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Overrides Application.internetReachability when set; null = this machine's network state.</summary>
        public static NetworkReachability? Reachability;
        /// <summary>All live GameObjects (active or not), in creation order.</summary>
        public static List<GameObject> Objects { get { return objects.ToList(); } }

        /// <summary>What a level holds: run when the level loads.</summary>
        public static void RegisterLevel(string name, Action build)
        {
            levels.RemoveAll(l => l.Key == name);
            levels.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>The key reads as down during the next frame only.</summary>
        public static void PressKey(KeyCode key) { keysNext.Add(key); }
        /// <summary>One touch / left click during the next frame only.</summary>
        public static void Tap() { tapNext = true; }
        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to every script.</summary>
        public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused, true); }

        /// <summary>One frame: Start, Update, Invoke, coroutines, LateUpdate, tweens, OnGUI, then destroys and level loads.</summary>
        public static void RunFrame(float deltaTime)
        {
            inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                keysNow.Clear(); keysNow.UnionWith(keysNext); keysNext.Clear();
                tapNow = tapNext; tapNext = false;
                LoadQueuedLevels();

                for (bool any = true; any;)
                {
                    any = false;
                    foreach (MonoBehaviour mb in behaviours.ToArray())
                        if (!mb.started && mb.isOn) { mb.started = true; any = true; mb.Message("Start", null, false); }
                }
                Each("Update");
                List<PendingInvoke> dueInvokes = invokes.Where(i => Due(i.due)).ToList();
                invokes.RemoveAll(i => Due(i.due));
                foreach (PendingInvoke inv in dueInvokes)
                    if (inv.owner) inv.owner.Message(inv.method, null, false, false);
                foreach (Coroutine c in coroutines.ToArray())
                    if (!c.done && c.Ready()) c.Step();
                coroutines.RemoveAll(c => c.done);
                Each("LateUpdate");
                Holoville.HOTween.HOTween.Tick(Time.deltaTime);
                // Unity may call OnGUI several times a frame, once for each GUI event such as
                // layout and repaint; here it runs exactly once.
                Each("OnGUI");

                List<PendingDestroy> dueDestroys = destroyQueue.Where(d => Due(d.due)).ToList();
                destroyQueue.RemoveAll(d => Due(d.due));
                foreach (PendingDestroy d in dueDestroys) Object.DestroyImmediate(d.obj);
            }
            finally
            {
                inFrame = false;
                keysNow.Clear();
                tapNow = false;
            }
            LoadQueuedLevels();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isOn && !mb.destroyed && mb.HasMethod(message)) mb.Message(message, null, false);
        }

        /// <summary>Destroys every object and clears time, input, the quit flag and the caches; for tests.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Object.DestroyImmediate(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); levelQueue.Clear();
            keysNext.Clear(); keysNow.Clear(); tapNext = tapNow = false;
            QuitRequested = false;
            Reachability = null;
            Exceptions.Clear();
            Time.Clear();
            Holoville.HOTween.HOTween.Clear();
            Resources.cache.Clear();
            PlayerPrefs.Reload();
            AndroidDevice.Calls.Clear();
            Application.levelName = "";
        }

        internal static void LoadQueuedLevels()
        {
            while (levelQueue.Count > 0)
            {
                var next = levelQueue[0];
                levelQueue.RemoveAt(0);
                LoadLevelNow(next.Key);
                if (next.Value != null) next.Value.done = true;
            }
        }

        internal static void LoadLevelNow(string name)
        {
            int index = levels.FindIndex(l => l.Key == name);
            Debug.Log("LoadLevel " + name);
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.keepOnLoad) Object.DestroyImmediate(g);
            destroyQueue.RemoveAll(d => !d.obj);
            Application.levelName = name;
            // Unity does not load a scene that is missing from the build and logs an error; here
            // the old objects are still destroyed, the level loads empty and OnLevelWasLoaded
            // receives -1.
            if (index < 0) Debug.LogWarning("Level '" + name + "' is not registered: it loads empty");
            else Guard(() => { levels[index].Value(); return null; });
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.isOn) mb.Message("OnLevelWasLoaded", index, true);
        }

        // Syncs Awake/OnEnable/OnDisable of the object's scripts (and of its subtree).
        internal static void Refresh(GameObject go, bool subtree = true)
        {
            if (go.isTemplate || go.destroyed) return;
            foreach (GameObject g in subtree ? go.SelfAndDescendants().ToList() : new List<GameObject> { go })
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb) mb.Sync();
        }

        internal static object Guard(Func<object> call)
        {
            try { return call(); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void SendToAll(string message, object arg, bool hasArg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.isOn) mb.Message(message, arg, hasArg);
        }
    }
}
