/*
 * Holds the saved achievement records. The list stays null until deserialization fills it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserAchivements
    {
        [JsonProperty] public List<UserAchivement> Achivements;
    }
}
