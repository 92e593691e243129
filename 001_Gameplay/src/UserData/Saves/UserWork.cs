/*
 * Stores the player's current work id, the energy spent on it, a payroll flag and the ids of
 * newspapers already shown.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserWork
    {
        [JsonProperty] public string WorkId { get; set; }
        [JsonProperty] public int EnergySpent { get; set; }
        [JsonProperty] public bool IsPayroll { get; set; }
        [JsonProperty] public List<string> ShowedNewsPapers { get; set; }
    }
}
