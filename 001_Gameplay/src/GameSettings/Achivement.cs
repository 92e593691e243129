/*
 * An achievement made of an id and a read-only list of its levels, wrapped from the given list
 * without copying; Json.NET can fill both private setters.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GameSettings
{
    public class Achivement
    {
        public Achivement(AchivementId id, List<AchivementLevel> levels)
        {
            Id = id;
            Levels = new ReadOnlyCollection<AchivementLevel>(levels);
        }

        [JsonProperty]
        public AchivementId Id { get; private set; }

        [JsonProperty]
        public ReadOnlyCollection<AchivementLevel> Levels { get; private set; }
    }
}
