/*
 * Reads the sound entries from the JSON config in Resources and falls back to an empty list when
 * the load returns null.
 */
using System.Collections.Generic;
using Common.Utils;

namespace SoundsFramework
{
    public static class SoundConfigLoader
    {
        private const string SoundsConfigFilePath = "Sounds/SoundsConfig.json";

        public static List<SoundItem> LoadConfig()
        {
            return FileManager.LoadFromResources<List<SoundItem>>(SoundsConfigFilePath, null) ?? new List<SoundItem>();
        }
    }
}
