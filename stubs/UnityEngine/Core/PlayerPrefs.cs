// Stand-in for UnityEngine.PlayerPrefs (Unity engine replacement): a real key/value store saved as JSON to the file
// that the setting GAME_PLAYERPREFS names (default: playerprefs.json beside the program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Entry { public string Type; public string Value; }

        static Dictionary<string, Entry> store;
        static string path;
        static bool dirty;

        /// <summary>The file the prefs are saved to.</summary>
        public static string FilePath
        {
            get { return path ?? (path = Environment.GetEnvironmentVariable("GAME_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json")); }
        }

        /// <summary>Points the store at another file and reads it (a fresh file gives empty prefs).</summary>
        public static void UseFile(string file)
        {
            // UseFile has no counterpart in Unity's PlayerPrefs; it drops any changes not yet
            // saved, and the next access through Store reloads from the new file.
            path = file;
            store = null;
            dirty = false;
        }

        static Dictionary<string, Entry> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, Entry>();
                if (File.Exists(FilePath))
                    store = JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(FilePath)) ?? store;
                return store;
            }
        }

        static void Set(string key, string type, string value) { Store[key] = new Entry { Type = type, Value = value }; dirty = true; }
        static Entry Get(string key, string type) { return Store.TryGetValue(key, out var e) && e.Type == type ? e : null; }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { var e = Get(key, "int"); return e != null ? int.Parse(e.Value, CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { var e = Get(key, "float"); return e != null ? float.Parse(e.Value, CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { var e = Get(key, "string"); return e != null ? e.Value : defaultValue; }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Store.Remove(key)) dirty = true; }
        public static void DeleteAll() { Store.Clear(); dirty = true; }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Store, Formatting.Indented));
            dirty = false;
        }

        static DateTime saved;

        /// <summary>Each engine step: changes are written at most once a second (Unity writes them on Save and on quitting).</summary>
        internal static void Flush()
        {
            if (!dirty || (DateTime.UtcNow - saved).TotalSeconds < 1) return;
            Save();
            saved = DateTime.UtcNow;
        }
    }
}
