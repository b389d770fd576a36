// Stand-in of the Unity host: the frame loop that sends the scripts their messages, scene loading,
// time, input, player preferences, resources and the console. The start and the tests drive it
// through Host; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float frame = 0.02f;
        /// <summary>The scene builders, by build index, that Application.LoadLevel runs.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static double now;
        static double fixedTime;
        internal static int nextLevel = -1;
        internal static bool loading;

        /// <summary>Clears the scene and builds a new one; its scripts wake once it is whole.</summary>
        public static void Build(Action scene)
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            Time.timeSinceLevelLoad = 0;
            loading = true;
            try { scene(); } finally { loading = false; }
            Refresh();
        }

        public static void Load(int level)
        {
            Application.loadedLevel = level;
            Build(scenes[level]);
        }

        /// <summary>Takes an object and its children out of the scene, to be instantiated later.</summary>
        public static GameObject Prefab(GameObject g)
        {
            objects.Remove(g);
            foreach (Transform child in g.transform.children) Prefab(child.gameObject);
            return g;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frame); i++) Step();
        }

        public static void Step()
        {
            float dt = frame * Time.timeScale;
            now += dt;
            Time.time = (float)now;
            Time.timeSinceLevelLoad += dt;
            StartAll();
            Time.deltaTime = frame;
            while (fixedTime + frame <= now + 1e-6)
            {
                fixedTime += frame;
                Each("FixedUpdate");
                Collide();
            }
            Time.deltaTime = dt;
            foreach (var call in invokes.Where(c => c.due <= now + 1e-6).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                if (!call.target.destroyed) Send(call.target, call.method);
            }
            StartAll();
            Each("Update");
            foreach (NavMeshAgent agent in Active<NavMeshAgent>())
                if (agent.enabled) agent.Move();
            Each("LateUpdate");
            GUI.shown.Clear();
            GUI.color = Color.white;
            Each("OnGUI");
            GUI.click = null;
            Input.touches.Clear();
            Input.buttonsDown.Clear();
            foreach (var d in doomed.Where(d => d.due <= now + 1e-6).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
            if (nextLevel >= 0)
            {
                int level = nextLevel;
                nextLevel = -1;
                Load(level);
            }
        }

        /// <summary>The components of a kind on the active objects of the scene.</summary>
        internal static List<T> Active<T>() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static List<MonoBehaviour> Scripts() =>
            objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).ToList();

        static void StartAll()
        {
            List<MonoBehaviour> todo;
            while ((todo = Scripts().Where(m => m.live && !m.started).ToList()).Count > 0)
                foreach (MonoBehaviour m in todo)
                    if (m.live && !m.started)
                    {
                        m.started = true;
                        Send(m, "Start");
                    }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour m in Scripts())
                if (m.live && m.started && !m.destroyed) Send(m, message);
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the scripts whose enabled-and-active state changed.</summary>
        internal static void Refresh()
        {
            if (loading) return;
            foreach (MonoBehaviour m in Scripts())
            {
                bool live = m.enabled && m.gameObject.activeInHierarchy && !m.destroyed;
                if (live == m.live) continue;
                m.live = live;
                if (live && !m.awake)
                {
                    m.awake = true;
                    Send(m, "Awake");
                }
                Send(m, live ? "OnEnable" : "OnDisable");
            }
        }

        static void Kill(Object target)
        {
            if (target is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
            }
            else ((Component)target).gameObject.components.Remove((Component)target);
            target.destroyed = true;
        }

        static void Collide()
        {
            List<Collider> all = Active<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!Enumerable.Range(0, 3).All(k => a.min[k] <= b.max[k] && b.min[k] <= a.max[k])) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Here any overlapping pair of colliders gets the message, while Unity sends
                    // collision and trigger messages only when at least one of the two has a
                    // Rigidbody.
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter", b);
                        SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }

        internal static void SendAll(GameObject g, string message, object argument)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) Send(m, message, argument);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message by name, whatever its access; a script's exception is logged, as Unity does.</summary>
        static void Send(MonoBehaviour m, string message, object argument = null)
        {
            if (!methods.TryGetValue((m.GetType(), message), out MethodInfo method))
            {
                for (Type t = m.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(m.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + " in " + m.GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int loadedLevel { get; internal set; }
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(int index) => Host.nextLevel = index;
        /// <summary>
        /// Only logs the URL; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720, where Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A settable field that defaults to false, where Unity's is read-only and reports the
        /// device.
        /// </summary>
        public static bool supportsGyroscope;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in this text file in the working directory, one key=value a line, where
        /// Unity uses the platform's own storage; only ints are kept.
        /// </summary>
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values =>
            values ??= File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// Gives a 1 by 1 texture only when a png of that name exists, and null otherwise, where Unity
    /// loads the stored asset itself, of any type.
    /// </summary>
    public static class Resources
    {
        /// <summary>A file under the game's Resources folder, as a texture named after it.</summary>
        public static Object Load(string path) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))
                ? new Texture2D(1, 1) { name = Path.GetFileName(path) } : null;
    }

    public static class Debug
    {
        /// <summary>Each message and how often it was logged; the console shows it once, collapsed.</summary>
        public static readonly Dictionary<string, int> logged = new Dictionary<string, int>();

        public static void Log(object message)
        {
            string text = "" + message;
            logged.TryGetValue(text, out int count);
            logged[text] = count + 1;
            // Later repeats only raise the count, where Unity writes each call to its log.
            if (count == 0) Console.WriteLine(text);
        }

        /// <summary>
        /// Draws nothing, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>Touches and buttons pressed for the next frame, set by the start or a test.</summary>
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    }
}
