/*
 * Top-level achievements settings: a read-only wrapper around the given list of achievements,
 * serialized through JsonProperty on the private setter.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GameSettings
{
    public class AchivementsSettings
    {
        public AchivementsSettings(List<Achivement> achivements)
        {
            Achivements = new ReadOnlyCollection<Achivement>(achivements);
        }

        [JsonProperty]
        public ReadOnlyCollection<Achivement> Achivements { get; private set; }
    }
}
