// Stand-in for Unity's PlayerPrefs: the values live in memory and, where example/ opens a file,
// are written to it on Save and on quitting.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Reads the values saved in path, and saves there from now on.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t', 3);
                values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2])
                    : parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
            }
        }

        public static void Save()
        {
            // Until Open names a file, Save writes nothing and values last only as long as the
            // process; Unity's PlayerPrefs always save to the platform's storage.
            if (file == null) return;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                var type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(type + "\t" + pair.Key + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value));
            }
            File.WriteAllLines(file, lines);
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }
}
