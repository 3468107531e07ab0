// Stand-in for the Unity engine: PlayerPrefs, kept in one JSON file whose path is a setting
// (PlayerPrefs.path): ints are JSON numbers, strings are strings. As in Unity, changes are
// written by Save and when the application quits.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly SortedDictionary<string, object> s_values = new SortedDictionary<string, object>(System.StringComparer.Ordinal);
        private static string s_path;

        /// <summary>The file that holds the prefs; setting it reads the file if it exists.</summary>
        public static string path
        {
            get { return s_path; }
            set
            {
                s_path = value;
                s_values.Clear();
                if (value != null && File.Exists(value))
                    Read(File.ReadAllText(value));
            }
        }

        private static void Read(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return;
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.String)
                        s_values[p.Name] = p.Value.GetString();
                    else if (p.Value.ValueKind == JsonValueKind.Number)
                        s_values[p.Name] = p.Value.GetInt32();
                }
            }
        }

        /// <summary>The prefs as the file holds them.</summary>
        public static string ToJson()
        {
            StringBuilder sb = new StringBuilder("{\n");
            int i = 0;
            foreach (KeyValuePair<string, object> kv in s_values)
            {
                string value = kv.Value is string s ? JsonSerializer.Serialize(s) : ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
                sb.Append("  ").Append(JsonSerializer.Serialize(kv.Key)).Append(": ").Append(value);
                sb.Append(++i < s_values.Count ? ",\n" : "\n");
            }
            return sb.Append("}\n").ToString();
        }

        public static void Save()
        {
            if (s_path != null)
                File.WriteAllText(s_path, ToJson());
        }

        public static bool HasKey(string key)
        {
            return s_values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            s_values.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            s_values[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            s_values[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }
    }
}
