// Part of the plain stand-in for the Unity game engine (not the engine): PlayerPrefs, kept in
// memory; written to and read from a file only when EngineHost.PlayerPrefsFile names one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        // defaultValue also when the key holds another type, as in the engine.
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void SetString(string key, string value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Writes EngineHost.PlayerPrefsFile when one is named: a line per key, "i", "f" or "s",
        /// the key and the value, tab-separated and URL-escaped.
        /// </summary>
        public static void Save()
        {
            string file = EngineHost.PlayerPrefsFile;
            if (file == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(file, lines);
        }

        /// <summary>
        /// Replaces the prefs in memory with the file's, when the file exists.
        /// </summary>
        internal static void Load(string file)
        {
            if (!File.Exists(file))
                return;
            values.Clear();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                string key = Uri.UnescapeDataString(parts[1]);
                string text = Uri.UnescapeDataString(parts[2]);
                if (parts[0] == "i")
                    values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f")
                    values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else
                    values[key] = text;
            }
        }
    }
}
