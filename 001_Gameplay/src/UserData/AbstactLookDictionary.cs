/*
 * Abstract description of a character's look options: colour lists, variant counts and preset
 * looks, which concrete dictionaries supply.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UserData
{
    public abstract class AbstactLookDictionary
    {
        public abstract List<Color> SkinColors { get; }
        public abstract int FaceCount { get; }
        public abstract List<Color> HairColors { get; }
        public abstract int HairCount { get; }
        public abstract List<Color> FaceDecorColors { get; }
        public abstract int FaceDecorCount { get; }
        public abstract List<PersonLook> LookPresets { get; }
    }
}
