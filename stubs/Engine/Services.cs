// Stand-in for the Unity engine's services (UnityEngine): Debug (lines to standard output),
// Input, Application (platform, additive scene loads of registered scenes), Resources (registered
// prefabs, data tables read from Resources/<path>.json beside the program) and
// PlayerPrefs (a JSON file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Input
    {
        static Vector3 mouse;
        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>Stand-in only: where the pointer is, as a touch would put it.</summary>
        public static void SetMousePosition(Vector3 position) { mouse = position; }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>Stand-in only: the builder of the scene loaded under this name.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            Action build;
            scenes.TryGetValue(levelName ?? string.Empty, out build);
            AsyncOperation op = new AsyncOperation { build = build };
            EngineLoop.loads.Add(op);
            return op;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Stand-in only: a prefab; Load returns its unbuilt handle and Instantiate of the
        /// handle calls build().</summary>
        public static void Register(string path, Func<GameObject> build)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            prefabs[path] = new GameObject(name, false) { build = build };
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return prefab;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = name };
            }
            return null;
        }
    }

    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static string path;
        static Store store;
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>Stand-in only: the file the prefs live in (env PLAYERPREFS_PATH, else
        /// PlayerPrefs.json in the current directory). Setting it drops what was loaded.</summary>
        public static string FilePath
        {
            get
            {
                if (string.IsNullOrEmpty(path))
                {
                    string env = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                    path = string.IsNullOrEmpty(env) ? "PlayerPrefs.json" : env;
                }
                return path;
            }
            set { path = value; store = null; }
        }

        static Store Data
        {
            get
            {
                if (store != null) return store;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : null; }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message); }
                if (store == null) store = new Store();
                return store;
            }
        }

        static void Remove(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }

        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

        // Every change is written at once, so a run that ends without Save keeps it too.
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? string.Empty; Save(); }

        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteAll() { store = new Store(); Save(); }

        public static void Save()
        {
            string full = Path.GetFullPath(FilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, JsonSerializer.Serialize(Data, options));
        }
    }
}
