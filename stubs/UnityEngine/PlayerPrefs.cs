// Stand-in for Unity's PlayerPrefs: kept in memory and, when FilePath is set, written to that file on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // The file's shape: {"ints": {...}, "floats": {...}, "strings": {...}}.
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store sStore = new Store();
        static string sFilePath;

        // null keeps the prefs in memory only. Setting a path starts over from that file's contents (if it exists).
        public static string FilePath
        {
            get => sFilePath;
            set
            {
                sFilePath = value;
                if (value == null) return;
                sStore = File.Exists(value) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(value)) ?? new Store() : new Store();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => sStore.ints.TryGetValue(key, out int tValue) ? tValue : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => sStore.floats.TryGetValue(key, out float tValue) ? tValue : defaultValue;

        public static string GetString(string key, string defaultValue = "") => sStore.strings.TryGetValue(key, out string tValue) ? tValue : defaultValue;

        // A key holds one value: setting it as one type removes it as the others.
        public static void SetInt(string key, int value)
        {
            Remove(key);
            sStore.ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            sStore.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            sStore.strings[key] = value;
            Save();
        }

        public static bool HasKey(string key) => sStore.ints.ContainsKey(key) || sStore.floats.ContainsKey(key) || sStore.strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            sStore = new Store();
            Save();
        }

        public static void Save()
        {
            if (sFilePath == null) return;
            string tDir = Path.GetDirectoryName(Path.GetFullPath(sFilePath));
            Directory.CreateDirectory(tDir);
            File.WriteAllText(sFilePath, JsonConvert.SerializeObject(sStore, Formatting.Indented));
        }

        // Driver: forgets every key in memory, without writing the file.
        public static void Clear() => sStore = new Store();

        static void Remove(string key)
        {
            sStore.ints.Remove(key);
            sStore.floats.Remove(key);
            sStore.strings.Remove(key);
        }
    }
}
