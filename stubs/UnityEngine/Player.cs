// Stand-in for the Unity engine (UnityEngine): scenes, Resources, Application, Debug and Input.
// Scenes are built by code that whoever plays the engine's part registers; Resources reads text
// files from a folder; a missing asset is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public sealed class Scene
    {
        internal static readonly Scene DontDestroy = new Scene("DontDestroyOnLoad", -1);
        public string name { get; private set; }
        public int buildIndex { get; private set; }
        /// <summary>
        /// Only the object GetActiveScene returns counts as loaded, so the DontDestroyOnLoad scene
        /// never does; in Unity every loaded scene reports true.
        /// </summary>
        public bool isLoaded { get { return SceneManager.activeScene == this; } }
        internal Scene(string name, int index) { this.name = name; buildIndex = index; }
        /// <summary>
        /// Always true here; Unity reports false for a Scene that refers to no scene.
        /// </summary>
        public bool IsValid() { return true; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();
        internal static Scene activeScene = new Scene("", -1);
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Registers the code that builds a scene's objects, in build order.</summary>
        public static void Register(string name, Action build)
        {
            builders.RemoveAll(b => b.Key == name);
            builders.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static Scene GetActiveScene() { return activeScene; }
        public static int sceneCountInBuildSettings { get { return builders.Count; } }

        public static void LoadScene(int index) { LoadScene(builders[index].Key); }
        public static void LoadScene(string name) { LoadScene(name, LoadSceneMode.Single); }
        /// <summary>
        /// The mode is ignored: the name is only queued, and Load later unloads the open scene's
        /// objects, so Additive unloads too; Unity's Additive keeps open scenes.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            op.progress = 0.9f;
        }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation();
            pending.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int index) { return LoadSceneAsync(builders[index].Key); }

        internal static void ProcessPending()
        {
            foreach (var kv in pending.ToArray())
            {
                AsyncOperation op = kv.Value;
                if (op.progress < 0.9f) { op.progress = 0.9f; continue; }
                if (!op.allowSceneActivation) continue;
                pending.Remove(kv);
                Load(kv.Key);
                op.progress = 1f; op.isDone = true;
            }
        }

        /// <summary>Unloads the current scene (all but DontDestroyOnLoad objects) and builds the named one.</summary>
        public static void Load(string name)
        {
            int index = builders.FindIndex(b => b.Key == name);
            // An unregistered name throws here; Unity's LoadScene logs an error and loads nothing.
            if (index < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered");
            foreach (var go in GameObject.all.ToArray())
                if (!go.destroyed && go.transform.parent == null && go.scene != Scene.DontDestroy && !go.isPrefab)
                    Engine.DestroyNow(go);
            activeScene = new Scene(name, index);
            Time.LevelLoaded();
            Engine.BeginDeferred();
            try { builders[index].Value(); }
            finally { Engine.EndDeferred(); }
            if (sceneLoaded != null) sceneLoaded(activeScene, LoadSceneMode.Single);
        }

        internal static void Reset() { pending.Clear(); activeScene = new Scene("", -1); sceneLoaded = null; }
    }
}

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes { get { return data; } }
    }

    public static class Resources
    {
        /// <summary>The folder that Resources.Load reads files from (src/Resources).</summary>
        public static string root = "Resources";
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset (e.g. a prefab) under a Resources path.</summary>
        public static void Register(string path, Object asset)
        {
            var go = asset as GameObject;
            if (go != null) go.isPrefab = true;
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>
        /// Unity returns null for a missing asset; here only TextAsset and abstract types do, and
        /// others get a placeholder kept for the path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            Object found;
            if (assets.TryGetValue(path, out found) && type.IsInstanceOfType(found)) return found;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            // a missing asset is a blank placeholder
            Type make = type == typeof(Object) ? typeof(GameObject) : type;
            if (make.IsAbstract) return null;
            Object placeholder;
            if (make == typeof(GameObject)) { var g = new GameObject(Path.GetFileName(path)); g.isPrefab = true; placeholder = g; }
            else { placeholder = (Object)Activator.CreateInstance(make, true); placeholder.name = Path.GetFileName(path); }
            assets[path] = placeholder;
            return placeholder;
        }

        static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(path);
            // A path that keeps its extension is found too, by the second lookup; Unity's
            // Resources.Load wants paths without it.
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta"))
                ?? (File.Exists(Path.Combine(root, path)) ? Path.Combine(root, path) : null);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
        public static void UnloadAsset(Object o) { }
        internal static void Reset() { assets.Clear(); }
    }

    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8, WindowsEditor = 7, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, Unknown = 42 }

    public static class Application
    {
        public static string persistentDataPath = "persistent";
        public static string streamingAssetsPath = "StreamingAssets";
        public static string dataPath = ".";
        public static string temporaryCachePath = "cache";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Fixed regardless of platform, so WindowsEditor still gives isEditor false and
        /// isMobilePlatform true; in Unity both follow the running platform.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static string version = "1.0";
        public static bool hasQuit { get; private set; }
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        /// <summary>Where OpenURL's addresses go; the stand-in opens nothing.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        /// <summary>
        /// The program keeps running and a second call does nothing; in Unity the player shuts
        /// down.
        /// </summary>
        public static void Quit()
        {
            if (hasQuit) return;
            hasQuit = true;
            Engine.SendToAll("OnApplicationQuit", null, false);
            if (quitting != null) quitting();
        }
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL " + url); }

        internal static void Log(string message, string stack, LogType type)
        {
            // With a handler subscribed, messages go only to it, not the console; Unity calls
            // handlers in addition to its normal log.
            var h = logMessageReceived;
            if (h != null) h(message, stack, type);
            else if (Debug.unityLogger.logEnabled) Console.WriteLine((type == LogType.Log ? "" : type + ": ") + message);
        }
        internal static void Reset() { hasQuit = false; openedUrls.Clear(); quitting = null; }
    }

    public class Logger { public bool logEnabled = true; }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
        public static bool isDebugBuild = true;
        static string Text(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Application.Log(Text(message), "", LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Application.Log(Text(message), "", LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Application.Log(Text(message), Environment.StackTrace, LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        /// <summary>
        /// Nested TargetInvocationExceptions are unwrapped to the innermost one and only type name
        /// and message are logged; Unity logs the given exception.
        /// </summary>
        public static void LogException(Exception e) { while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException; Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception); }
        public static void LogException(Exception e, Object context) { LogException(e); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
        public static void Break() { }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }
        public static bool multiTouchEnabled { get; set; }

        /// <summary>A key press: down in the next frame, up in the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            queued.Add(new KeyValuePair<KeyCode, bool>(key, true));
            queued.Add(new KeyValuePair<KeyCode, bool>(key, false));
        }

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            var done = new HashSet<KeyCode>();
            foreach (var kv in queued.ToArray())
            {
                if (done.Contains(kv.Key)) continue;
                done.Add(kv.Key);
                queued.Remove(kv);
                if (kv.Value) { down.Add(kv.Key); held.Add(kv.Key); }
                else { up.Add(kv.Key); held.Remove(kv.Key); }
            }
        }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        /// <summary>
        /// Mouse buttons are never down, touchCount is 0 and GetAxis gives 0 here; in Unity they
        /// follow the devices.
        /// </summary>
        public static bool GetMouseButton(int b) { return false; }
        public static bool GetMouseButtonDown(int b) { return false; }
        public static bool GetMouseButtonUp(int b) { return false; }
        public static float GetAxis(string name) { return 0f; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End = 279,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }
}
