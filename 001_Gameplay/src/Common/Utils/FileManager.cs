/*
 * Files of the game's saves, kept under CacheFolderPath (inside Application.persistentDataPath),
 * and JSON configs read from Resources. JSON goes through DefaultSerializerSettings unless other
 * settings are given; a missing file or resource gives default(T).
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Common.Utils
{
    public static class FileManager
    {
        /// <summary>
        /// Subfolder of persistentDataPath holding every file handled here; DeleteCache removes it
        /// with all its contents.
        /// </summary>
        private const string CacheFolderName = "Cache";
        private const string JsonExtension = ".json";

        public static string CacheFolderPath => Path.Combine(Application.persistentDataPath, CacheFolderName);

        /// <summary>
        /// TypeNameHandling.Auto writes a $type field wherever the runtime type differs from the
        /// declared one, so polymorphic fields load back as their subclass; Save&lt;T&gt; and
        /// Load&lt;T&gt; need matching settings for that to work.
        /// </summary>
        public static JsonSerializerSettings DefaultSerializerSettings { get; } = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };

        public static bool IsFileExists(string filePath)
        {
            return File.Exists(GetFullPath(filePath));
        }

        public static void DeleteFile(string filePath)
        {
            string fullPath = GetFullPath(filePath);
            // Deleting a missing file does nothing.
            if (File.Exists(fullPath))
            {
                File.Delete(fullPath);
            }
        }

        public static string Load(string filePath)
        {
            string fullPath = GetFullPath(filePath);
            // A missing file gives null, which Load<T> turns into default(T).
            return File.Exists(fullPath) ? File.ReadAllText(fullPath) : null;
        }

        public static void Save(string filePath, string text)
        {
            string fullPath = GetFullPath(filePath);
            // Creates any missing folders first, e.g. Cache/Profiles for "Profiles/user.json", so
            // nested save paths work on the first write.
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            File.WriteAllText(fullPath, text);
        }

        public static T Load<T>(string filePath, JsonSerializerSettings serializerSettings = null)
        {
            return Deserialize<T>(Load(filePath), serializerSettings);
        }

        public static void Save<T>(string filePath, T data, JsonSerializerSettings serializerSettings = null)
        {
            Save(filePath, JsonConvert.SerializeObject(data, serializerSettings ?? DefaultSerializerSettings));
        }

        public static T LoadFromResources<T>(string filePath, JsonSerializerSettings serializerSettings = null)
        {
            // Resources paths carry no extension.
            if (filePath.EndsWith(JsonExtension))
            {
                // e.g. "Configs/Popups.json" becomes "Configs/Popups".
                filePath = filePath.Substring(0, filePath.Length - JsonExtension.Length);
            }

            TextAsset textAsset = Resources.Load<TextAsset>(filePath);
            // A missing asset gives default(T) instead of throwing.
            return textAsset == null ? default(T) : Deserialize<T>(textAsset.text, serializerSettings);
        }

        public static void DeleteCache()
        {
            if (Directory.Exists(CacheFolderPath))
            {
                Directory.Delete(CacheFolderPath, true);
            }
        }

        private static string GetFullPath(string filePath)
        {
            // Path.Combine returns a rooted filePath unchanged; only relative paths end up under
            // CacheFolderPath.
            return Path.Combine(CacheFolderPath, filePath);
        }

        private static T Deserialize<T>(string json, JsonSerializerSettings serializerSettings)
        {
            // Null or empty text gives default(T) without parsing; null settings fall back to
            // DefaultSerializerSettings.
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json, serializerSettings ?? DefaultSerializerSettings);
        }
    }
}
