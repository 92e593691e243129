/*
 * One sound config entry: id, base volume, clip Resources path and the levels that preload it. It
 * is filled from JSON through the private setters and the private scenes field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SoundsFramework
{
    public class SoundItem 
    {
        [JsonProperty] private List<LevelId> _scenes = new List<LevelId>();

        public SoundItem()
        {
            SoundId = string.Empty;
            Volume = 1f;
            ClipResourcesPath = string.Empty;
            _scenes = new List<LevelId>();
        }
        
        public SoundItem(string soundId)
        {
            SoundId = soundId;
            Volume = 1f;
            ClipResourcesPath = string.Empty;
            _scenes = new List<LevelId>();
        }

        [JsonProperty] public string SoundId { get; private set; }
        [JsonProperty] public float Volume { get; private set; }
        [JsonProperty] public string ClipResourcesPath { get; private set; }
        /// <summary>
        /// Returns a new copy on every access, so callers cannot alter the stored list, but each
        /// call allocates.
        /// </summary>
        [JsonIgnore] public List<LevelId> Scenes => new List<LevelId>(_scenes);
    }
}
