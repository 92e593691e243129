/*
 * A fixed table of six karaoke color schemes, looked up by integer id. Every scheme shares the
 * same note dark color and differs only in its note and button colors.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MiniGames.Karaoke
{
    public class KaraokeColorsDictionary
    {
        /// <summary>
        /// A scheme's position in this list is the color id GetColorData uses, so reordering the
        /// entries changes which scheme each id returns.
        /// </summary>
        private readonly List<KaraokeColorData> _colors;

        public KaraokeColorsDictionary()
        {
            // The table is built once per instance in the constructor. Named arguments keep each
            // color in its intended slot, because all six constructor parameters share the Color
            // type and would swap silently if passed by position. The fourth entry uses the same
            // value for its note-inactive color and its border color.
            _colors = new List<KaraokeColorData>()
            {
                new KaraokeColorData(
                    noteDarkColor: new Color(0.15f, 0.13f, 0.12f),
                    noteInactiveColor: new Color(0.85f, 0.14f, 0.15f),
                    noteActiveColor: new Color(0.99f, 0.15f, 0.11f),
                    noteActiveBorderColor: new Color(0.62f, 0.03f, 0.05f),
                    buttonInactiveColor: new Color(0.68f, 0.15f, 0.15f),
                    buttonActiveColor: new Color(0.99f, 0.32f, 0.12f)),
                
                new KaraokeColorData(
                    noteDarkColor: new Color(0.15f, 0.13f, 0.12f),
                    noteInactiveColor: new Color(0.78f, 0.48f, 0.12f),
                    noteActiveColor: new Color(0.99f, 0.61f, 0.16f),
                    noteActiveBorderColor: new Color(0.73f, 0.44f, 0.11f),
                    buttonInactiveColor: new Color(0.58f, 0.38f, 0.12f),
                    buttonActiveColor: new Color(1f, 0.85f, 0.2f)),
                
                new KaraokeColorData(
                    noteDarkColor: new Color(0.15f, 0.13f, 0.12f),
                    noteInactiveColor: new Color(0.21f, 0.53f, 0.09f),
                    noteActiveColor: new Color(0.58f, 0.99f, 0.21f),
                    noteActiveBorderColor: new Color(0.35f, 0.61f, 0.12f),
                    buttonInactiveColor: new Color(0.13f, 0.58f, 0.11f),
                    buttonActiveColor: new Color(0.57f, 0.99f, 0.21f)),
                
                new KaraokeColorData(
                    noteDarkColor: new Color(0.15f, 0.13f, 0.12f),
                    noteInactiveColor: new Color(0.09f, 0.53f, 0.41f),
                    noteActiveColor: new Color(0.17f, 1f, 0.75f),
                    noteActiveBorderColor: new Color(0.09f, 0.53f, 0.41f),
                    buttonInactiveColor: new Color(0.11f, 0.4f, 0.32f),
                    buttonActiveColor: new Color(0.15f, 0.91f, 0.45f)),
                
                new KaraokeColorData(
                    noteDarkColor: new Color(0.15f, 0.13f, 0.12f),
                    noteInactiveColor: new Color(0.74f, 0.11f, 0.35f),
                    noteActiveColor: new Color(0.99f, 0.07f, 0.42f),
                    noteActiveBorderColor: new Color(0.67f, 0.04f, 0.27f),
                    buttonInactiveColor: new Color(0.55f, 0.13f, 0.29f),
                    buttonActiveColor: new Color(0.99f, 0.21f, 0.53f)),
                
                new KaraokeColorData(
                    noteDarkColor: new Color(0.15f, 0.13f, 0.12f),
                    noteInactiveColor: new Color(0.59f, 0.19f, 0.79f),
                    noteActiveColor: new Color(0.86f, 0.15f, 0.99f),
                    noteActiveBorderColor: new Color(0.47f, 0.09f, 0.69f),
                    buttonInactiveColor: new Color(0.45f, 0.18f, 0.58f),
                    buttonActiveColor: new Color(0.9f, 0.14f, 0.91f))
            };
        }

        public KaraokeColorData GetColorData(int colorId)
        {
            // Ids 0 to 5 return a scheme, and any id of 6 or more returns null, which callers must
            // be ready to handle. Only the upper bound is checked here: a negative id reaches the
            // list indexer, which throws ArgumentOutOfRangeException.
            return colorId >= _colors.Count ? null : _colors[colorId];
        }
    }
}
