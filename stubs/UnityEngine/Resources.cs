/*
 * Plain stand-in for the engine's Resources, TextAsset and JsonUtility. Assets are loaded from the
 * folder "Resources" beside the game's assembly, matching file names with any extension: a
 * TextAsset gets the file's text; AudioClip, Material and GameObject are
 * blank placeholders named after the file. Each asset is made once. Placeholder GameObjects are kept
 * under one inactive root, so they are out of play and their clones are active. JsonUtility reads
 * public fields with System.Text.Json and leaves [NonSerialized] ones alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset() : this("") { }

        public TextAsset(string text) { this.text = text; }

        public override string ToString() { return text; }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        // The engine reads public fields only, and not those marked [NonSerialized].
        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                FieldInfo f = info.Properties[i].AttributeProvider as FieldInfo;
                if (f == null || f.IsDefined(typeof(NonSerializedAttribute), false)) info.Properties.RemoveAt(i);
            }
        }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static GameObject assetRoot;

        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static bool IsAsset(GameObject go) { return ReferenceEquals(go, assetRoot); }

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            string file = Files(dir).Find(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
            return file == null ? null : (T)Asset(file, typeof(T));
        }

        // Every file in the folder, by name.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Folder, path);
            List<T> found = new List<T>();
            foreach (string file in Files(dir))
            {
                if (Asset(file, typeof(T)) is T asset) found.Add(asset);
            }
            return found.ToArray();
        }

        static List<string> Files(string dir)
        {
            List<string> files = new List<string>();
            if (!Directory.Exists(dir)) return files;
            files.AddRange(Directory.GetFiles(dir));
            files.Sort(StringComparer.Ordinal);
            return files;
        }

        static Object Asset(string file, Type type)
        {
            if (cache.TryGetValue((file, type), out Object cached) && cached != null) return cached;
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            if (type == typeof(TextAsset)) asset = new TextAsset(File.ReadAllText(file));
            else if (type == typeof(AudioClip)) asset = new AudioClip(name, 1f);
            else if (type == typeof(Material)) asset = new Material((Shader)null);
            else if (type == typeof(GameObject)) asset = Placeholder(name);
            else return null;
            asset.name = name;
            return cache[(file, type)] = asset;
        }

        static GameObject Placeholder(string name)
        {
            if (assetRoot == null)
            {
                assetRoot = new GameObject("Resources");
                assetRoot.SetActive(false);
                Object.DontDestroyOnLoad(assetRoot);
            }
            GameObject go = new GameObject(name);
            go.transform.SetParent(assetRoot.transform, false);
            return go;
        }

        // Every live object of the type, inactive ones and loaded assets too, in an array of that type.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineHost.Objects)
            {
                if (!go.Alive) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c) && c.Alive) found.Add(c);
            }
            foreach (Object asset in cache.Values)
            {
                if (!(asset is GameObject) && asset.Alive && type.IsInstanceOfType(asset)) found.Add(asset);
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

    }
}
