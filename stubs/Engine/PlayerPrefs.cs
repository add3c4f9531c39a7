// Stand-in for UnityEngine.PlayerPrefs: string and int values by key, written through to
// playerprefs.json in Application.persistentDataPath and read again when that folder changes.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.json";

        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        public static string GetString(string key, string defaultValue = "") =>
            Load().TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            Load().TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void SetInt(string key, int value) => Set(key, value);

        static void Set(string key, object value)
        {
            Load()[key] = value;
            File.WriteAllText(Path.Combine(loadedFrom, FileName), JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        /// <summary>
        /// The values of the current data folder; a missing file means none.
        /// </summary>
        static Dictionary<string, object> Load()
        {
            string folder = Application.persistentDataPath;
            if (folder == loadedFrom) return values;
            loadedFrom = folder;
            values.Clear();
            string path = Path.Combine(folder, FileName);
            if (!File.Exists(path)) return values;
            foreach (var pair in JObject.Parse(File.ReadAllText(path)))
            {
                if (pair.Value.Type == JTokenType.Integer) values[pair.Key] = (int)pair.Value;
                else if (pair.Value.Type == JTokenType.String) values[pair.Key] = (string)pair.Value;
            }
            return values;
        }
    }
}
