// Stand-in for the Unity engine: the player loop, scene loading, time, input, the screen, the log,
// PlayerPrefs and Resources. The host (the player or a test) registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: scenes are registered as builders, frames run at a fixed step.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingLevel;
        internal static readonly List<Action> endOfFrame = new List<Action>();

        public static float frameStep = 1f / 60f;
        public static TextWriter output = Console.Out;
        public static readonly List<string> errors = new List<string>();

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Forgets every object and registered scene, for a new start of the game.</summary>
        public static void Reset()
        {
            roots.Clear();
            scenes.Clear();
            endOfFrame.Clear();
            errors.Clear();
            pendingLevel = null;
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
            Application.loadedLevelName = null;
            Application.quitRequested = false;
            Application.openedURLs.Clear();
            AndroidJavaObject.calls.Clear();
        }

        internal static void Print(string line) => output.WriteLine(line);

        /// <summary>Every object of the loaded scenes, active or not, parents before their children.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(roots.ToList().Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary>Loads a scene at once: objects not kept with DontDestroyOnLoad go, the scene's builder makes the new ones, then their Awake and OnEnable run.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Print("[scene] " + name);
            foreach (var go in roots.Where(r => !r.keptOnLoad).ToList()) go.DestroyNow();
            var before = roots.ToList();
            Application.loadedLevelName = name;
            loading = true;
            try { builder(); }
            finally { loading = false; }
            foreach (var go in roots.Except(before).ToList())
                if (go.activeSelf) go.Activated();
        }

        static List<MonoBehaviour> ActiveScripts() =>
            AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour mb, string method)
        {
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) mb.Invoke(method);
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, end of frame, then a scene load that was asked for.</summary>
        public static void Frame()
        {
            // Only Start, Update, LateUpdate, coroutines and end-of-frame actions run here; unlike
            // Unity, no FixedUpdate, OnGUI or physics step ever runs.
            Time.deltaTime = frameStep;
            Time.time += frameStep;
            Time.frameCount++;
            foreach (var mb in ActiveScripts())
                if (mb.enabled && mb.awoken && !mb.started) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in ActiveScripts()) Call(mb, "Update");
            ResumeCoroutines(false);
            foreach (var mb in ActiveScripts()) Call(mb, "LateUpdate");
            ResumeCoroutines(true);
            foreach (var action in endOfFrame.ToList()) { endOfFrame.Remove(action); action(); }
            Input.EndFrame();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.CeilToInt(seconds / frameStep - 0.001f); i < n && !Application.quitRequested; i++) Frame();
        }

        static void ResumeCoroutines(bool endOfFrameOnly)
        {
            foreach (var mb in ActiveScripts())
                foreach (var co in mb.coroutines.ToList())
                {
                    if (!mb.coroutines.Contains(co) || (!endOfFrameOnly && co.resumedFrame == Time.frameCount)) continue;
                    if ((co.waitingFor is WaitForEndOfFrame) != endOfFrameOnly || !Ready(co.waitingFor)) continue;
                    co.resumedFrame = Time.frameCount;
                    mb.Resume(co);
                }
        }

        static bool Ready(object wait)
        {
            switch (wait)
            {
                case float until: return Time.time >= until - 0.0001f;
                case WWW www: return www.isDone;
                case Coroutine co: return co.done;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class WaitForFixedUpdate { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Escape }

    /// <summary>Pointer and keys as the host sets them between frames; the down and up flags last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        static bool mouseHeld, mouseDown, mouseUp;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 is ever pressed here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        public static void PressMouse() { mouseHeld = mouseDown = true; }
        public static void ReleaseMouse() { mouseHeld = false; mouseUp = true; }
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void ReleaseKey(KeyCode key) => keysUp.Add(key);

        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            keysDown.Clear();
            keysUp.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280 until the host sets it, unlike Unity, which reports the real display
        /// and lets no script set it.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        static string dataFolder = Path.Combine(Path.GetTempPath(), "game-data");
        internal static bool quitRequested;
        public static readonly List<string> openedURLs = new List<string>();

        /// <summary>
        /// Fixed values: the game always sees an Android player and never the editor, whatever it
        /// runs on, where Unity reports where it really runs.
        /// </summary>
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string dataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-app");
        public static string loadedLevelName { get; internal set; }
        public static bool isQuitting => quitRequested;

        public static string persistentDataPath
        {
            get => dataFolder;
            // Unity gives no setter; here setting it also drops the cached prefs so they are read
            // again from the new folder.
            set { dataFolder = value; PlayerPrefs.Unload(); }
        }

        public static void OpenURL(string url)
        {
            // Nothing is opened; the address is only recorded and printed, where Unity hands it to
            // the system.
            openedURLs.Add(url);
            Engine.Print("[open] " + url);
        }

        public static void Quit()
        {
            // Only raises a flag that stops Run, and frames can still be run by hand, where Unity
            // ends the player.
            quitRequested = true;
            Engine.Print("[quit]");
        }

        /// <summary>As the engine, the level loads at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("[log] " + message);
        public static void LogWarning(object message) => Engine.Print("[warning] " + message);

        public static void LogError(object message)
        {
            Engine.errors.Add(message?.ToString());
            Engine.Print("[error] " + message);
        }

        public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
    }

    /// <summary>Ints and strings kept in a plain file in persistentDataPath, so that they last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        internal static void Unload() => values = null;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string text = Uri.UnescapeDataString(parts[2]);
                        values[Uri.UnescapeDataString(parts[1])] = parts[0] == "i" ? (object)int.Parse(text) : text;
                    }
                return values;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p =>
                (p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.ToString())));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        /// <summary>
        /// Each set writes the whole file at once, where Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; Save(); }
    }

    /// <summary>The game's Resources folder, read from disk under a root the host sets.</summary>
    public static class Resources
    {
        public static string root { get; set; } = "Resources";

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*.png").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => (T)LoadFile(f, path + "/" + Path.GetFileNameWithoutExtension(f), typeof(T))).ToArray();
        }

        public static T Load<T>(string path) where T : Object
        {
            // Only PNG files are found, so any other asset or image format gives null, where Unity
            // loads any asset type under Resources.
            string file = Path.Combine(root, path + ".png");
            return File.Exists(file) ? (T)LoadFile(file, path, typeof(T)) : null;
        }

        static Object LoadFile(string file, string resourcePath, Type type)
        {
            var tex = new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(file) };
            tex.LoadImage(File.ReadAllBytes(file));
            if (type == typeof(Texture2D)) return tex;
            var sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            sprite.name = tex.name;
            sprite.resourcePath = resourcePath;
            return sprite;
        }

        /// <summary>
        /// Does nothing, where Unity unloads unreferenced assets and returns an operation to wait
        /// on.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}
