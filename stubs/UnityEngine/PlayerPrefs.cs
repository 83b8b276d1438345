/*
 * Plain stand-in for the engine's PlayerPrefs: int, float and string values by key, kept in one JSON
 * file so progress stays between runs. The file is the environment variable PLAYERPREFS_FILE, else
 * PlayerPrefs.json beside the game's assembly; it is read on first use and written on every change.
 * A key holds one type: a Get of another type gives the default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };
        static readonly object gate = new object();
        static Store store;
        static string path;

        public static string FilePath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json") : env;
            }
        }

        // Tests and host: reads the file again (PLAYERPREFS_FILE is looked up anew).
        public static void Reload()
        {
            lock (gate)
            {
                path = FilePath;
                store = new Store();
                if (!File.Exists(path)) return;
                try
                {
                    store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) ?? new Store();
                    store.ints = store.ints ?? new Dictionary<string, int>();
                    store.floats = store.floats ?? new Dictionary<string, float>();
                    store.strings = store.strings ?? new Dictionary<string, string>();
                }
                catch (JsonException e)
                {
                    Debug.LogWarning("PlayerPrefs: " + path + " is not valid, starting empty: " + e.Message);
                }
            }
        }

        static Store Data
        {
            get
            {
                if (store == null) Reload();
                return store;
            }
        }

        static T Get<T>(Func<Store, Dictionary<string, T>> table, string key, T defaultValue)
        {
            lock (gate) return table(Data).TryGetValue(key, out T value) ? value : defaultValue;
        }

        static void Set<T>(Func<Store, Dictionary<string, T>> table, string key, T value)
        {
            lock (gate)
            {
                Remove(key);
                table(Data)[key] = value;
                Write();
            }
        }

        static bool Remove(string key)
        {
            Store s = Data;
            return s.ints.Remove(key) | s.floats.Remove(key) | s.strings.Remove(key);
        }

        static void Write()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(store, options));
            File.Move(temp, path, true);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(s => s.ints, key, defaultValue); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(s => s.floats, key, defaultValue); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(s => s.strings, key, defaultValue); }

        public static void SetInt(string key, int value) { Set(s => s.ints, key, value); }
        public static void SetFloat(string key, float value) { Set(s => s.floats, key, value); }
        public static void SetString(string key, string value) { Set(s => s.strings, key, value ?? ""); }

        public static bool HasKey(string key)
        {
            lock (gate) return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (gate) if (Remove(key)) Write();
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                store = Data;
                store.ints.Clear();
                store.floats.Clear();
                store.strings.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                if (store == null) Reload();
                Write();
            }
        }
    }
}
