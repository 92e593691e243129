/*
 * Stores one part of a look as an item index and a color index, saved to JSON through private
 * setters.
 */
using Newtonsoft.Json;

namespace UserData
{
    public class PersonLookItem
    {
        [JsonProperty] public int ItemId { get; private set; }
        [JsonProperty] public int ColorId { get; private set; }
        
        public PersonLookItem(int itemId, int colorId)
        {
            ItemId = itemId;
            ColorId = colorId;
        }
    }
}
