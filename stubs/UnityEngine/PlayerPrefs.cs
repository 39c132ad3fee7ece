// Stand-in for the Unity engine: PlayerPrefs (typed key/value store kept in a file in a folder the host names).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";

        private static Dictionary<string, object> values;
        private static string folder;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
                    HostUseFolder(string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "prefs") : env);
                }
                return values;
            }
        }

        // The app's own folder (Application.persistentDataPath).
        internal static string Folder
        {
            get
            {
                Dictionary<string, object> loaded = Values;
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static void Save()
        {
            Dictionary<string, object> all = Values;
            var doc = new SortedDictionary<string, string[]>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, object> pair in all)
            {
                string type = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
                doc[pair.Key] = new[] { type, Format(pair.Value) };
            }
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, FileName), JsonSerializer.Serialize(doc));
        }

        private static void Set(string key, object value)
        {
            object old;
            if (Values.TryGetValue(key, out old) && old.Equals(value))
            {
                return;
            }
            Values[key] = value;
            // Every change is written to the file at once in this stub, while Unity keeps changes
            // in memory and writes them only on Save or when the application quits.
            Save();
        }

        private static string Format(object value)
        {
            return value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        // ---- host API ----

        // Points the prefs at a folder and loads its file (a missing file means no prefs; Save creates it).
        public static void HostUseFolder(string path)
        {
            folder = path;
            values = new Dictionary<string, object>();
            string file = Path.Combine(folder, FileName);
            if (!File.Exists(file))
            {
                return;
            }
            var doc = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file));
            foreach (KeyValuePair<string, string[]> pair in doc)
            {
                string type = pair.Value[0];
                string text = pair.Value[1];
                if (type == "int")
                {
                    values[pair.Key] = int.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (type == "float")
                {
                    values[pair.Key] = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    values[pair.Key] = text;
                }
            }
        }

        // "key=value" lines sorted by key, joined by '\n' (no trailing newline).
        public static string HostDump()
        {
            return string.Join("\n", Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + Format(p.Value)));
        }
    }
}
