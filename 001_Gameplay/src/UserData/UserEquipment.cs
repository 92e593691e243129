/*
 * Stores the string ids of the player's equipped clothes, transport, house and pet, and of the
 * partner's clothes.
 */
using GameSettings;
using Newtonsoft.Json;

namespace UserData
{
    public class UserEquipment
    {
        [JsonProperty] public string ClothesId { get; set; }
        [JsonProperty] public string TransportId { get; set; }
        [JsonProperty] public string HouseId { get; set; }
        [JsonProperty] public string PetId { get; set; }
        [JsonProperty] public string PartnerClothesId { get; set; }
        
    }
}
