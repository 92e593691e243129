/*
 * Provides the roulette wheel's cell table and the display color for each color group.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MiniGames.Roulette
{
    /// <summary>
    /// Lookup of 38 cells: -1 and 0 in the zero group, then 1 to 36 red or black. RouletteLogObject
    /// prints -1 as "00".
    /// </summary>
    public class RouletteCellDictionary
    {
        private readonly List<RouletteCell> _cells = new List<RouletteCell>();

        public RouletteCellDictionary()
        {
            // Replaces the list made by the field initializer. Red goes to odd numbers from 1 to
            // 10 and from 19 to 28, and to even numbers from 11 to 18 and from 29 to 36; the other
            // numbers are black.
            _cells = new List<RouletteCell>
            {
                new RouletteCell(-1, RouletteCellColor.zero),
                new RouletteCell(0, RouletteCellColor.zero),
                new RouletteCell(1, RouletteCellColor.red),
                new RouletteCell(2, RouletteCellColor.black),
                new RouletteCell(3, RouletteCellColor.red),
                new RouletteCell(4, RouletteCellColor.black),
                new RouletteCell(5, RouletteCellColor.red),
                new RouletteCell(6, RouletteCellColor.black),
                new RouletteCell(7, RouletteCellColor.red),
                new RouletteCell(8, RouletteCellColor.black),
                new RouletteCell(9, RouletteCellColor.red),
                new RouletteCell(10, RouletteCellColor.black),
                new RouletteCell(11, RouletteCellColor.black),
                new RouletteCell(12, RouletteCellColor.red),
                new RouletteCell(13, RouletteCellColor.black),
                new RouletteCell(14, RouletteCellColor.red),
                new RouletteCell(15, RouletteCellColor.black),
                new RouletteCell(16, RouletteCellColor.red),
                new RouletteCell(17, RouletteCellColor.black),
                new RouletteCell(18, RouletteCellColor.red),
                new RouletteCell(19, RouletteCellColor.red),
                new RouletteCell(20, RouletteCellColor.black),
                new RouletteCell(21, RouletteCellColor.red),
                new RouletteCell(22, RouletteCellColor.black),
                new RouletteCell(23, RouletteCellColor.red),
                new RouletteCell(24, RouletteCellColor.black),
                new RouletteCell(25, RouletteCellColor.red),
                new RouletteCell(26, RouletteCellColor.black),
                new RouletteCell(27, RouletteCellColor.red),
                new RouletteCell(28, RouletteCellColor.black),
                new RouletteCell(29, RouletteCellColor.black),
                new RouletteCell(30, RouletteCellColor.red),
                new RouletteCell(31, RouletteCellColor.black),
                new RouletteCell(32, RouletteCellColor.red),
                new RouletteCell(33, RouletteCellColor.black),
                new RouletteCell(34, RouletteCellColor.red),
                new RouletteCell(35, RouletteCellColor.black),
                new RouletteCell(36, RouletteCellColor.red),
            };
        }

        /// <summary>
        /// Linear search by value; any value outside -1 to 36, such as 37 or -2, returns null.
        /// </summary>
        public RouletteCell GetCell(int value)
        {
            return _cells.FirstOrDefault(a => a.Value == value);
        }
        
        /// <summary>
        /// Black and red get their own colors; the zero group, or any other enum value, falls
        /// through to the third color.
        /// </summary>
        public Color GetCellColor(RouletteCellColor rouletteCellColor)
        {
            return rouletteCellColor == RouletteCellColor.black
                ? new Color(0.13f, 0.13f, 0.13f)
                : rouletteCellColor == RouletteCellColor.red
                    ? new Color(0.81f, 0.12f, 0.16f)
                    : new Color(0.55f, 0.77f, 0.29f);
        }
    }
}
