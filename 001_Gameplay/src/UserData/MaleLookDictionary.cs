/*
 * Supplies fixed appearance options for a male character: six colors each for skin, hair and face
 * decor, with the hair and face-decor lists holding identical values, ten variants each for face,
 * hair and face decor, and seven preset looks. The presets are built on demand by the LookPresets
 * getter and cached in _lookPresets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UserData
{
    public class MaleLookDictionary : AbstactLookDictionary
    {
        /// <summary>
        /// Counts of selectable variants, returned by FaceCount, HairCount and FaceDecorCount.
        /// </summary>
        private const int _faceCount = 10;
        private const int _hairCount = 10;
        private const int _faceDecorCount = 10;

        /// <summary>
        /// Cache for LookPresets; null until the first read.
        /// </summary>
        private List<PersonLook> _lookPresets;

        /// <summary>
        /// Unity's three-argument Color constructor sets alpha to 1.
        /// </summary>
        private readonly List<Color> _skinColors = new List<Color>
        {
            new Color(0.91f, 0.71f, 0.62f),
            new Color(0.84f, 0.6f, 0.45f),
            new Color(0.8f, 0.54f, 0.37f),
            new Color(0.61f, 0.49f, 0.35f),
            new Color(0.43f, 0.25f, 0.13f),
            new Color(0.22f, 0.11f, 0.04f),
        };

        private readonly List<Color> _hairColors = new List<Color>
        {
            new Color(0.91f, 0.9f, 0.85f),
            new Color(0.77f, 0.65f, 0.51f),
            new Color(0.76f, 0.42f, 0.24f),
            new Color(0.74f, 0.33f, 0.17f),
            new Color(0.31f, 0.2f, 0.15f),
            new Color(0.11f, 0.1f, 0.06f),
        };

        /// <summary>
        /// Same values as _hairColors but a separate list instance, so changing one list leaves the
        /// other as it is.
        /// </summary>
        private readonly List<Color> _faceDecorColors = new List<Color>
        {
            new Color(0.91f, 0.9f, 0.85f),
            new Color(0.77f, 0.65f, 0.51f),
            new Color(0.76f, 0.42f, 0.24f),
            new Color(0.74f, 0.33f, 0.17f),
            new Color(0.31f, 0.2f, 0.15f),
            new Color(0.11f, 0.1f, 0.06f),
        };

        /// <summary>
        /// These overrides hand out the lists themselves, so every caller shares one instance and
        /// sees any change made to it.
        /// </summary>
        public override List<Color> SkinColors => _skinColors;
        public override int FaceCount => _faceCount;
        public override List<Color> HairColors => _hairColors;
        public override int HairCount => _hairCount;
        public override List<Color> FaceDecorColors => _faceDecorColors;
        public override int FaceDecorCount => _faceDecorCount;

        public override List<PersonLook> LookPresets
        {
            get
            {
                // Rebuilds whenever IsNullOrEmpty reports true, so a caller that clears the
                // returned list gets a fresh set of presets on the next read.
                if (_lookPresets.IsNullOrEmpty())
                {
                    _lookPresets = FillingLookPresets();
                }
                return _lookPresets;
            }
        }

        /// <summary>
        /// Builds a new list of seven presets on every call; the getter above keeps the result.
        /// </summary>
        private List<PersonLook> FillingLookPresets()
        {
            return new List<PersonLook>
            {
            new PersonLook(new PersonLookItem(4, 2), new PersonLookItem(6, 4), new PersonLookItem(0, 2)),

            new PersonLook(new PersonLookItem(7, 4), new PersonLookItem(7, 5), new PersonLookItem(0, 5)),

            new PersonLook(new PersonLookItem(2, 1), new PersonLookItem(1, 5), new PersonLookItem(0, 5)), 

            new PersonLook(new PersonLookItem(6, 3), new PersonLookItem(8, 5), new PersonLookItem(5, 5)), 

            new PersonLook(new PersonLookItem(8, 3), new PersonLookItem(5, 4), new PersonLookItem(2, 4)), 

            new PersonLook(new PersonLookItem(3, 1), new PersonLookItem(3, 0), new PersonLookItem(4, 0)), 

            new PersonLook(new PersonLookItem(5, 0), new PersonLookItem(9, 3), new PersonLookItem(7, 3)),
            };
        }
    }
}
