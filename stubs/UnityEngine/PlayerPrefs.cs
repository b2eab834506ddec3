// Stand-in for Unity's PlayerPrefs: ints, floats and strings kept in playerprefs.json in the working folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };
        static Store store;
        static string path;

        static Store Prefs
        {
            get
            {
                if (store != null) return store;
                path = Path.GetFullPath("playerprefs.json");
                store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : null;
                store ??= new Store();
                store.ints ??= new Dictionary<string, int>();
                store.floats ??= new Dictionary<string, float>();
                store.strings ??= new Dictionary<string, string>();
                return store;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Prefs.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0);
        public static float GetFloat(string key, float defaultValue) => Prefs.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Prefs.strings.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// Each Set rewrites the whole file at once, where Unity keeps changes in memory until Save
        /// or quit; Forget loads the store first and removes the key from the other two types.
        /// </summary>
        public static void SetInt(string key, int value) { Forget(key); store.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Forget(key); store.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Forget(key); store.strings[key] = value; Save(); }

        public static void DeleteAll()
        {
            Prefs.ints.Clear();
            store.floats.Clear();
            store.strings.Clear();
            Save();
        }

        static void Forget(string key)
        {
            Prefs.ints.Remove(key);
            store.floats.Remove(key);
            store.strings.Remove(key);
        }

        static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(store, options));
    }
}
