/* Part of the stand-in for the Unity engine: PlayerPrefs, kept in the file "PlayerPrefs.json" under
   Application.persistentDataPath (written on each change, read lazily, re-read when the path changes). */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store;
        static string s_Path;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Store Data
        {
            get
            {
                string path = FilePath;
                if (s_Store == null || s_Path != path)
                {
                    s_Path = path;
                    s_Store = null;
                    if (File.Exists(path))
                        try { s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)); } catch (JsonException) { }
                    s_Store ??= new Store();
                }
                return s_Store;
            }
        }
        /// <summary>
        /// Each SetInt, SetString and DeleteAll writes the whole file at once in this stub, whereas
        /// Unity holds changes in memory until PlayerPrefs.Save or application quit.
        /// </summary>
        static void Write() => File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Store));
        static void Remove(string key) { Data.ints.Remove(key); s_Store.floats.Remove(key); s_Store.strings.Remove(key); }

        public static void SetInt(string key, int value) { Remove(key); s_Store.ints[key] = value; Write(); }
        public static void SetString(string key, string value) { Remove(key); s_Store.strings[key] = value ?? ""; Write(); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || s_Store.floats.ContainsKey(key) || s_Store.strings.ContainsKey(key);
        public static void DeleteAll() { Data.ints.Clear(); s_Store.floats.Clear(); s_Store.strings.Clear(); Write(); }
    }
}
