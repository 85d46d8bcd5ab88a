// Stands in for UnityEngine.PlayerPrefs: saved settings in playerprefs.json under Application.persistentDataPath, read again when that path changes.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
        static Store _store;
        static string _loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Store Data
        {
            get
            {
                if (_loadedFrom == Application.persistentDataPath) return _store;
                _loadedFrom = Application.persistentDataPath;
                return _store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), Options) : new Store();
            }
        }

        static T Get<T>(Dictionary<string, T> d, string key, T defaultValue) => d.TryGetValue(key, out var v) ? v : defaultValue;
        static void Set<T>(Dictionary<string, T> d, string key, T value) { DeleteKey(key); d[key] = value; }

        public static int GetInt(string key, int defaultValue = 0) => Get(Data.ints, key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(Data.floats, key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(Data.strings, key, defaultValue);
        public static void SetInt(string key, int value) => Set(Data.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Data.floats, key, value);
        public static void SetString(string key, string value) => Set(Data.strings, key, value);

        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        public static void DeleteKey(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
        public static void DeleteAll() { _store = new Store(); _loadedFrom = Application.persistentDataPath; }

        /// <summary>
        /// Nothing reaches the file except through Save, while Unity also writes the prefs when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, Options));
        }
    }
}
