// Stand-in for UnityEngine.PlayerPrefs: ints and strings kept in a file under
// Application.persistentDataPath, written on every change so a second run sees the first run's saves.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints = new Dictionary<string, int>();
        private static Dictionary<string, string> strings = new Dictionary<string, string>();

        private class Saved
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload()
        {
            ints = new Dictionary<string, int>();
            strings = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            Saved saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(FilePath));
            if (saved.ints != null) ints = saved.ints;
            if (saved.strings != null) strings = saved.strings;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(new Saved { ints = ints, strings = strings }));
        }

        public static bool HasKey(string key) { return ints.ContainsKey(key) || strings.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return strings.TryGetValue(key, out v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            strings.Remove(key);
            ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            ints.Remove(key);
            strings[key] = value;
            Save();
        }

        /// <summary>Every saved key and value, for the host's `prefs` command.</summary>
        public static SortedDictionary<string, string> All()
        {
            SortedDictionary<string, string> all = new SortedDictionary<string, string>();
            foreach (KeyValuePair<string, int> p in ints) all[p.Key] = p.Value.ToString();
            foreach (KeyValuePair<string, string> p in strings) all[p.Key] = "\"" + p.Value + "\"";
            return all;
        }
    }
}
