/*
 * Stores the player's age, the player's person and the partner's person.
 */
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserPersonality
    {
        [JsonProperty] public int Age { get; set; }
        [JsonProperty] public Person UserPerson { get; set; }
        [JsonProperty] public Person UserPartnerPerson { get; set; }
    }
}
