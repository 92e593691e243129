/*
 * Loads character prefabs from Resources by sex and answers appearance questions from look
 * dictionaries kept per sex. Counts, color lists and presets all come from the male or female
 * dictionary chosen by GetLookDictionary. GetRandomLook builds a new PersonLook from random
 * indices within those counts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UserData
{
    public class PersonLookFactory
    {
        /// <summary>
        /// The sex name fills the slot, so Sex.Male loads "World/Characters/Male" and the creation
        /// path loads "World/Characters/MaleCreation".
        /// </summary>
        private const string CharacterPrefabPath = "World/Characters/{0}";
        private const string CharacterCreationPrefabPath = "World/Characters/{0}Creation";
        
        private readonly MaleLookDictionary _male = new MaleLookDictionary();
        private readonly FemaleLookDictionary _female = new FemaleLookDictionary();

        public GameObject GetCharacterPrefab(Sex sex)
        {
            // Resources.Load returns null when nothing is at the path, and the as cast returns
            // null when the asset is not a GameObject.
            return Resources.Load(string.Format(CharacterPrefabPath, sex.ToString()) ) as GameObject;
        }
        
        public GameObject GetCharacterCreationPrefab(Sex sex)
        {
            return Resources.Load(string.Format(CharacterCreationPrefabPath, sex.ToString()) ) as GameObject;
        }

        /// <summary>
        /// Any value other than Male or Female logs an error and gets null instead of a dictionary.
        /// </summary>
        private AbstactLookDictionary GetLookDictionary(Sex sex)
        {
            switch (sex)
            {
                case Sex.Male:
                    return _male;
                case Sex.Female:
                    return _female;
                default:
                    Debug.LogErrorFormat("CharacterLookFactory not supported sex {0}", sex.ToString());
                    return null;
            }
        }

        public List<Color> GetSkinColors(Sex sex)
        {
            return GetLookDictionary(sex).SkinColors;
        }

        public Color GetSkinColor(Sex sex, int colorId)
        {
            // colorId indexes the list directly, so it must lie between 0 and Count - 1. The hair
            // and face-decor getters below follow the same rule.
            return GetSkinColors(sex)[colorId];
        }   
        
        public int GetFaceCount(Sex sex)
        {
            return GetLookDictionary(sex).FaceCount;
        } 

        public List<Color> GetHairColors(Sex sex)
        {
            return GetLookDictionary(sex).HairColors;
        } 
        
        public Color GetHairColor(Sex sex, int colorId)
        {
            return GetHairColors(sex)[colorId];
        } 
        
        public int GetHairCount(Sex sex)
        {
            return GetLookDictionary(sex).HairCount;
        }
        
        public List<Color> GetFaceDecorColors(Sex sex)
        {
            return GetLookDictionary(sex).FaceDecorColors;
        } 
        
        public Color GetFaceDecorColor(Sex sex, int colorId)
        {
            return GetFaceDecorColors(sex)[colorId];
        }
        
        public int GetFaceDecorCount(Sex sex)
        {
            return GetLookDictionary(sex).FaceDecorCount;
        }
        
        public PersonLook GetLookPreset(Sex sex, int presetId)
        {
            // presetId indexes LookPresets directly and must lie within its range.
            return GetLookDictionary(sex).LookPresets[presetId];
        }
        
        public PersonLook GetRandomLook(Sex sex)
        {
            // Unity's integer Random.Range leaves out the upper bound, so a face count of 4 gives
            // ids 0 to 3. A count of 0 gives 0.
            return new PersonLook(
                new PersonLookItem(Random.Range(0, GetFaceCount(sex)), Random.Range(0, GetSkinColors(sex).Count)),
                new PersonLookItem(Random.Range(0, GetHairCount(sex)), Random.Range(0, GetHairColors(sex).Count)),
                new PersonLookItem(Random.Range(0, GetFaceDecorCount(sex)), Random.Range(0, GetFaceDecorColors(sex).Count))
            );
        }
    }
}
