// Stand-in for UnityEngine.PlayerPrefs: a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string _loadedPath;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null || _loadedPath != FilePath)
                {
                    _loadedPath = FilePath;
                    _values = File.Exists(_loadedPath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_loadedPath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();

        internal static void Reload() => _values = null;

        /// <summary>
        /// Only Save writes the file, and nothing writes it on quit as Unity does; Reload drops any
        /// unsaved changes.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
