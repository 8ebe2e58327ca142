// Stand-in for the Unity engine's data services (UnityEngine, UnityEngine.SceneManagement):
// Application, PlayerPrefs kept in a file, JsonUtility, Resources and the SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".climbing-bird");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> prefs;
        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> all
        {
            get
            {
                if (prefs == null) prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
                return prefs;
            }
        }

        static void set(string key, object value)
        {
            all[key] = JsonSerializer.SerializeToElement(value);
            // Every set rewrites the file straight away, unlike Unity, which keeps changes in
            // memory until PlayerPrefs.Save or the application quits.
            File.WriteAllText(file, JsonSerializer.Serialize(all));
        }

        internal static void Forget() { prefs = null; }
        public static bool HasKey(string key) { return all.ContainsKey(key); }
        public static void SetFloat(string key, float value) { set(key, value); }
        public static void SetInt(string key, int value) { set(key, value); }
        public static float GetFloat(string key) { return HasKey(key) ? all[key].GetSingle() : 0f; }
        public static int GetInt(string key) { return HasKey(key) ? all[key].GetInt32() : 0; }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json writes public properties and skips private [SerializeField] fields,
        /// where Unity's JsonUtility does the opposite on both counts.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Resources
    {
        internal static Dictionary<string, List<Object>> folders = new Dictionary<string, List<Object>>();
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return folders.TryGetValue(path, out List<Object> assets) ? assets.OfType<T>().ToArray() : new T[0];
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
