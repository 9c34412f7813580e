// A stand-in for Unity's player loop, time, input, prefs, scenes and coroutines (UnityEngine), written for this project; not Unity's code.
// Host is not Unity API: it is the entry the start and the tests use to build scenes, step frames and set input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the imitated engine for the game and its tests: Start resets all state, loads prefs
    /// and builds the first scene, Step advances one frame, and Quit ends the loop. Each Step runs,
    /// in order, any pending scene load, Start for new behaviours, FixedUpdate with physics, agent
    /// moves, Update, due coroutines, due timers and LateUpdate, then clears pressed input.
    /// Messages are found by reflection by name and parameter count, and the results are cached per
    /// type.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        static readonly List<(GameObject owner, double due, Action action)> Timers = new List<(GameObject, double, Action)>();
        static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool Loading, QuitRequested;
        internal static string ActiveScene;
        internal static AsyncOperation PendingLoad;
        internal static double Now, FixedTime;
        internal static int Frame;

        public static bool Running { get; private set; }
        public static IEnumerable<GameObject> Roots => Objects.Where(g => g.transform.parent == null).ToList();

        public static void AddScene(string name, Action build) => Scenes[name] = build;

        // Starts the game as Unity does: prefs from disk, then the first scene.
        public static void Start(string firstScene)
        {
            Objects.Clear();
            Routines.Clear();
            Timers.Clear();
            Now = FixedTime = Frame = 0;
            Time.timeScale = 1;
            Cursor.visible = true;
            Input.Reset();
            PlayerPrefs.Load();
            QuitRequested = false;
            Running = true;
            Load(firstScene);
        }

        // A prefab: an object kept out of the scene, to be copied with Instantiate.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name) { isAsset = true };
            Objects.Remove(prefab);
            return prefab;
        }

        public static void Press(string button) => Input.Buttons.Add(button);
        public static void PressKey(KeyCode key) => Input.Keys.Add(key);
        public static void SetAxis(string axis, float value) => Input.Axes[axis] = value;
        public static void SetJoysticks(params string[] names) => Input.Joysticks = names;

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && Running; i++) Step();
        }

        public static void Step()
        {
            if (!Running) return;
            Frame++;
            // deltaTime here is a fixed frame length times timeScale, where Unity measures the
            // real time between frames.
            Time.deltaTime = FrameTime * Time.timeScale;
            Now += Time.deltaTime;
            if (PendingLoad != null && PendingLoad.allowSceneActivation)
            {
                AsyncOperation load = PendingLoad;
                PendingLoad = null;
                Load(load.sceneName);
                load.isDone = true;
            }
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            for (FixedTime += Time.deltaTime; FixedTime >= FrameTime - 1e-6; FixedTime -= FrameTime)
            {
                float frameDelta = Time.deltaTime;
                Time.deltaTime = FrameTime;
                Broadcast("FixedUpdate");
                Physics.Step();
                Time.deltaTime = frameDelta;
            }
            foreach (AI.NavMeshAgent agent in Live<AI.NavMeshAgent>()) agent.Move();
            Broadcast("Update");
            foreach (Coroutine r in Routines.ToList())
            {
                if (Routines.Contains(r) && r.frame != Frame && r.Ready) Advance(r);
            }
            foreach (var timer in Timers.Where(t => Now >= t.due - 1e-6).ToList())
            {
                Timers.Remove(timer);
                timer.action();
            }
            Broadcast("LateUpdate");
            Input.Buttons.Clear();
            Input.Keys.Clear();
            if (QuitRequested) Quit();
        }

        // Application.Quit: OnApplicationQuit, prefs to disk, every object disabled, the loop ended.
        public static void Quit()
        {
            if (!Running) return;
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            foreach (GameObject root in Roots) root.SetActive(false);
            Objects.Clear();
            Running = false;
        }

        internal static void Load(string name)
        {
            foreach (GameObject root in Roots.Where(g => !g.keptOnLoad))
            {
                root.SetActive(false);
                foreach (Transform t in root.transform.Tree()) Objects.Remove(t.gameObject);
            }
            Loading = true;
            int first = Objects.Count;
            Scenes[name]();
            Loading = false;
            ActiveScene = name;
            foreach (GameObject g in Objects.Skip(first).ToList()) Activate(g, false);
        }

        internal static void Activate(GameObject root, bool tree = true)
        {
            foreach (Transform t in tree ? root.transform.Tree() : new[] { root.transform })
            {
                if (t.gameObject.activeInHierarchy) t.gameObject.components.ForEach(Wake);
            }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (!g.InScene || Loading) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!g.activeInHierarchy && b.awoken && b.enabled) Send(b, "OnDisable");
                else if (g.activeInHierarchy && !b.awoken) Wake(b);
                else if (g.activeInHierarchy && b.enabled) Send(b, "OnEnable");
            }
            if (g.activeInHierarchy) return;
            Routines.RemoveAll(r => r.owner.gameObject == g);
            Timers.RemoveAll(t => t.owner == g);
        }

        static IEnumerable<T> Live<T>() where T : Behaviour =>
            Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(b => b.enabled).ToList();

        static IEnumerable<MonoBehaviour> Live() => Live<MonoBehaviour>().Where(b => b.awoken);

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live().Where(b => b.started))
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        internal static void SendMessage(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        // A message found by name, public or not, the most derived declaration first; an exception is logged as Unity logs it.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = FindMethod(b.GetType(), message, args.Length);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {b.GetType().Name}.{message}: {e.InnerException.Message}");
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int arguments)
        {
            if (Methods.TryGetValue((type, name, arguments), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            }
            return Methods[(type, name, arguments)] = found;
        }

        // Runs the coroutine at once up to its first yield, then each frame that its wait is over.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            Routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            r.frame = Frame;
            bool more;
            try
            {
                more = r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.GetType().Name} in a coroutine of {r.owner.GetType().Name}: {e.Message}");
                more = false;
            }
            r.wait = more ? r.routine.Current : null;
            r.until = Now + (r.wait is WaitForSeconds w ? w.seconds : 0);
            if (!more) Routines.Remove(r);
        }

        internal static void Schedule(GameObject owner, float delay, Action action) => Timers.Add((owner, Now + delay, action));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;

        internal bool Ready => wait switch
        {
            WaitForSeconds _ => Host.Now >= until - 1e-6,
            AsyncOperation load => load.isDone,
            _ => true
        };
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class AsyncOperation
    {
        internal string sceneName;

        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<string> Buttons = new HashSet<string>();
        internal static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        internal static string[] Joysticks = new string[0];

        internal static void Reset()
        {
            Buttons.Clear();
            Keys.Clear();
            Axes.Clear();
            Joysticks = new string[0];
        }

        /// <summary>
        /// A button or axis that was never pressed or set reads false or 0 here, whatever its name.
        /// Unity throws an ArgumentException for a name not defined in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => Buttons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => Keys.Contains(key);
        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float value) ? value : 0;
        public static string[] GetJoystickNames() => Joysticks;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>
        /// Comes from the PERSISTENT_DATA_PATH environment variable, or else a folder under the
        /// user's home, and is created on each read. Unity returns a fixed per-platform folder for
        /// the player.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mechanism");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() => Host.QuitRequested = true;
    }

    // Kept in memory; read from and written to a file in Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Load()
        {
            Values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string[] line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
            {
                Values[line[0]] = line[1] == "i" ? int.Parse(line[2]) : line[2];
            }
        }

        public static void Save() =>
            File.WriteAllLines(FilePath, Values.Select(v => $"{v.Key}\t{(v.Value is int ? "i" : "s")}\t{v.Value}"));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => Values[key] = value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Built at the next frame by the builder the host registered under that name.
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.PendingLoad = new AsyncOperation { sceneName = sceneName };

        public static Scene GetActiveScene() => new Scene { name = Host.ActiveScene };
    }
}
