// Stand-in for UnityEngine.PlayerPrefs: typed key/value pairs kept in PlayerPrefs.json in EngineHost.DataFolder, read on first use (again if the folder changes) and written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;
        private static string _file;

        private static Dictionary<string, object> Values
        {
            get
            {
                string file = Path.Combine(EngineHost.DataFolder, "PlayerPrefs.json");
                if (_values == null || file != _file)
                {
                    _file = file;
                    _values = new Dictionary<string, object>();
                    if (File.Exists(file))
                    {
                        // JSON numbers come back as long or double: an int pref is written without a fraction, a float one always with it.
                        foreach (var pair in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)))
                            _values[pair.Key] = pair.Value is long l ? (int)l : pair.Value is double d ? (float)d : pair.Value;
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var values = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }
    }
}
