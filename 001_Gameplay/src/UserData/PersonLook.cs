/*
 * Stores a person's saved appearance as three look items. The items are written to JSON through
 * private setters.
 */
using Newtonsoft.Json;

namespace UserData
{
    public class PersonLook
    {
        [JsonProperty] public PersonLookItem FaceAndSkin { get; private set; }
        [JsonProperty] public PersonLookItem Hair { get; private set; }
        [JsonProperty] public PersonLookItem FaceDecor { get; private set; }

        public PersonLook(PersonLookItem faceAndSkin, PersonLookItem hair, PersonLookItem faceDecor)
        {
            FaceAndSkin = faceAndSkin;
            Hair = hair;
            FaceDecor = faceDecor;
        }

        /// <summary>
        /// Reference-equal values, including two nulls, are equal at once. A single null is
        /// unequal. Otherwise all six item and color ids must match.
        /// </summary>
        public static bool operator ==(PersonLook obj1, PersonLook obj2)
        {
            return ReferenceEquals(obj1, obj2) || !ReferenceEquals(obj1, null) 
                   && !ReferenceEquals(obj2, null) 
                   &&  obj1.FaceAndSkin.ItemId == obj2.FaceAndSkin.ItemId 
                   && obj1.FaceAndSkin.ColorId == obj2.FaceAndSkin.ColorId 
                   && obj1.Hair.ItemId == obj2.Hair.ItemId 
                   && obj1.Hair.ColorId == obj2.Hair.ColorId 
                   && obj1.FaceDecor.ItemId == obj2.FaceDecor.ItemId 
                   && obj1.FaceDecor.ColorId == obj2.FaceDecor.ColorId;
        }
        
        public static bool operator !=(PersonLook obj1, PersonLook obj2) => !(obj1 == obj2);
    }
}
