// Stand-in for the Unity engine (UnityEngine): the frame, scenes, contacts and the host's side.
// Engine holds the host-only members, which Unity has no counterpart for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host (the console program, or a test) does in Unity's place.</summary>
    public static class Engine
    {
        internal static readonly object NoArgument = new object();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static string[] buildList = new string[0];
        static Action<string> build;
        static int pendingLoad = -1;

        /// <summary>Touches of the next frame; cleared after it.</summary>
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool mouseDown;
        public static Vector3 mousePosition;
        public static string dataPath = Path.Combine(Path.GetTempPath(), "dragon-game-data");
        public static string openedURL;
        public static int loadedLevel { get; private set; }
        public static string sceneName => buildList[loadedLevel];
        public static IEnumerable<GameObject> Objects => objects.ToList();

        /// <summary>Empties the world and clocks; the build list and scene builder are given anew.</summary>
        public static void Start(string[] scenes, Action<string> builder)
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            invokes.Clear();
            destroys.Clear();
            touches.Clear();
            mouseDown = false;
            openedURL = null;
            Application.targetFrameRate = -1;
            Screen.sleepTimeout = 0;
            pendingLoad = -1;
            Time.time = 0;
            Time.timeScale = 1;
            Screen.SetResolution(1920, 1080, true);
            buildList = scenes;
            build = builder;
            Load(0, false);
        }

        /// <summary>Loads a scene at once, as the end of a frame does after a script asks for it.</summary>
        public static void Load(string scene)
        {
            int index = IndexOf(scene);
            if (index >= 0) Load(index, true);
        }

        internal static void RequestLoad(string scene)
        {
            int index = IndexOf(scene);
            if (index >= 0) pendingLoad = index;
        }

        static int IndexOf(string scene)
        {
            int index = Array.IndexOf(buildList, scene);
            if (index < 0) Debug.LogError("Scene '" + scene + "' is not in the build list");
            return index;
        }

        internal static void RequestLoad(int index) { pendingLoad = index; }

        static void Load(int index, bool notify)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.persistent).ToList()) DestroyNow(g);
            loadedLevel = index;
            build(buildList[index]);
            Wake();
            if (notify) foreach (Component c in Live()) Call(c, "OnLevelWasLoaded", index);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Wake();
            foreach (Component c in Live().Where(c => !c.started)) { c.started = true; Call(c, "Start"); }
            foreach (Component c in Live().Where(c => c.started)) Call(c, "Update");
            foreach (Rigidbody rb in Live().OfType<Rigidbody>())
            {
                rb.velocity = rb.velocity * Mathf.Max(0, 1 - rb.drag * Time.deltaTime);
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method);
            }
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            touches.Clear();
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                Load(index, true);
            }
        }

        /// <summary>The parameters and triggers a script has set on the animator, as "name value".</summary>
        public static IEnumerable<string> Parameters(Animator animator) =>
            animator.floats.Select(p => p.Key + " " + p.Value.ToString("F2")).Concat(animator.bools.Select(p => p.Key + " " + p.Value));

        public static void Focus(bool hasFocus) { foreach (Component c in Live()) Call(c, "OnApplicationFocus", hasFocus); }

        public static void Quit() { foreach (Component c in Live()) Call(c, "OnApplicationQuit"); }

        /// <summary>Trigger enter or exit between a and b, sent to both.</summary>
        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            Collider ca = a.GetComponent<Collider>() ?? a.AddComponent<Collider>();
            Collider cb = b.GetComponent<Collider>() ?? b.AddComponent<Collider>();
            Send(a, message, cb, false);
            Send(b, message, ca, false);
        }

        public static void Collide(GameObject a, GameObject b)
        {
            Send(a, "OnCollisionEnter", new Collision(b), false);
            Send(b, "OnCollisionEnter", new Collision(a), false);
        }

        internal static void DestroyLater(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)obj;
            foreach (Transform child in g.transform) DestroyNow(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            foreach (Component comp in g.components) comp.destroyed = true;
            objects.Remove(g);
        }

        internal static void Send(GameObject g, string message, object value, bool requireReceiver)
        {
            bool received = false;
            if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) received |= Call(c, message, value);
            if (!received && requireReceiver) Debug.LogError("SendMessage " + message + " has no receiver!");
        }

        internal static bool Broadcast(GameObject g, string message)
        {
            bool received = false;
            if (!g.activeInHierarchy) return false;
            foreach (Component c in g.components.ToList()) received |= Call(c, message);
            foreach (Transform child in g.transform) received |= Broadcast(child.gameObject, message);
            return received;
        }

        static List<Component> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();

        static void Wake()
        {
            foreach (Component c in Live().Where(c => !c.awoken)) { c.awoken = true; Call(c, "Awake"); }
        }

        /// <summary>Calls a script's method by name, public or private, inherited too; false if it has none.</summary>
        static bool Call(Component c, string name, object value = null)
        {
            if (!(c is MonoBehaviour) || c.destroyed || !c.gameObject.activeInHierarchy) return false;
            MethodInfo method = null;
            for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            object argument = value == NoArgument ? null : value;
            if (argument == null && parameters.Length == 1 && parameters[0].ParameterType.IsValueType)
                argument = Activator.CreateInstance(parameters[0].ParameterType);
            try
            {
                method.Invoke(c, parameters.Length == 0 ? null : new[] { argument });
            }
            catch (Exception e)
            {
                Debug.LogError(c.GetType().Name + "." + name + ": " + (e.InnerException ?? e));
            }
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static int touchCount => Engine.touches.Count;
        public static Touch GetTouch(int index) => Engine.touches[index];
        /// <summary>
        /// Only button 0 can read as pressed here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseDown;
        public static Vector3 mousePosition => Engine.mousePosition;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static int sleepTimeout;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static string persistentDataPath
        {
            get
            {
                // Unlike Unity's per-platform application folder, this is a fixed folder under the
                // system temp path, created on each read.
                Directory.CreateDirectory(Engine.dataPath);
                return Engine.dataPath;
            }
        }

        public static int loadedLevel => Engine.loadedLevel;
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void OpenURL(string url) { Engine.openedURL = url; }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error rather than Unity's log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Resources
    {
        /// <summary>
        /// Always gives null, whereas Unity loads the asset at that path from a Resources folder.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => null;
        public static T Load<T>(string path) where T : Object => null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
    }
}
