/*
 * Plain stand-in for the engine's PlayerPrefs: int, float and string values by key, kept in one JSON
 * file so progress stays between runs. The file is the environment variable PLAYERPREFS_FILE, else
 * PlayerPrefs.json beside the game's assembly; it is read on first use and written on every change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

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

        static Store store;

        static string FilePath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json") : env;
            }
        }

        // Host and tests: reads the file again, as a new run of the game would.
        public static void Reload()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        static Store Data
        {
            get
            {
                if (store == null) Reload();
                return store;
            }
        }

        static T Get<T>(Dictionary<string, T> table, string key, T defaultValue)
        {
            return table.TryGetValue(key, out T value) ? value : defaultValue;
        }

        static void Set<T>(Dictionary<string, T> table, string key, T value)
        {
            DeleteKey(key);
            table[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(Data.ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(Data.floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(Data.strings, key, defaultValue); }
        public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Data.floats, key, value); }
        public static void SetString(string key, string value) { Set(Data.strings, key, value); }

        public static bool HasKey(string key)
        {
            return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Data.ints.Remove(key) | Data.floats.Remove(key) | Data.strings.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }
}
