/*
 * Forwards every call to Common.Utils.FileManager. File-path calls for saved data get ".dat"
 * appended, LoadConfigFromResources may prefix "Configs/", and the cache and resource members pass
 * straight through. Callers of this class therefore give paths without an extension, while the
 * utility class receives the full name.
 */
using System;
using Common.Utils;
using Newtonsoft.Json;

namespace Common.Obsolete
{
    [Obsolete("Use Common.Utils.FileManager")]
    public sealed class FileManager
    {
        public static string CacheFolderPath => Utils.FileManager.CacheFolderPath;

        public static JsonSerializerSettings DefaultSerializerSettings => Utils.FileManager.DefaultSerializerSettings;

        public static bool IsFileExists(string filePath)
        {
            // A caller passing "save" makes the utility class check "save.dat". Files saved
            // through this wrapper are therefore found under the extended name.
            return Utils.FileManager.IsFileExists(string.Format("{0}.dat", filePath));
        }

        public static void DeleteFile(string filePath)
        {
            Utils.FileManager.DeleteFile(string.Format("{0}.dat", filePath));
        }

        public static string LoadJson(string filePath)
        {
            return Utils.FileManager.Load(string.Format("{0}.dat", filePath));
        }

        public static void SaveJson(string filePath, string text)
        {
            Utils.FileManager.Save(string.Format("{0}.dat", filePath), text);
        }

        /// <summary>
        /// A null serializerSettings is forwarded as is, leaving the choice of settings to the
        /// utility class.
        /// </summary>
        public static T LoadData<T>(string filePath, JsonSerializerSettings serializerSettings = null)
        {
            return Utils.FileManager.Load<T>(string.Format("{0}.dat", filePath), serializerSettings);
        }

        public static void SaveData<T>(string filePath, T data,  JsonSerializerSettings serializerSettings = null)
        {
            Utils.FileManager.Save<T>(string.Format("{0}.dat", filePath), data, serializerSettings);
        }

        public static T LoadConfigFromResources<T>(string fileName, bool isConfig = true, JsonSerializerSettings serializerSettings = null)
        {
            // With isConfig true, "Levels" becomes "Configs/Levels"; with false, the name is used
            // unchanged.
            string filePath = string.Format("{0}{1}", isConfig ? "Configs/" : string.Empty, fileName);
            return Utils.FileManager.LoadFromResources<T>(filePath, serializerSettings);
        }

        public static T LoadFromResources<T>(string filePath, JsonSerializerSettings serializerSettings = null)
        {
            return Utils.FileManager.LoadFromResources<T>(filePath, serializerSettings);
        }

        public static void DeleteCache()
        {
            Utils.FileManager.DeleteCache();
        }
    }
}
