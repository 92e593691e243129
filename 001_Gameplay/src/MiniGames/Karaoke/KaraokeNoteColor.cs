/*
 * A plain holder for a note's three colors (sign, card and card border), set in the constructor
 * and not changed afterwards.
 */
using UnityEngine;

namespace MiniGames.Karaoke
{
    public class KaraokeNoteColor
    {
        public KaraokeNoteColor(Color signColor, Color cardColor, Color cardBorderColor)
        {
            SignColor = signColor;
            CardColor = cardColor;
            CardBorderColor = cardBorderColor;
        }

        public Color SignColor { get; private set; }
        public Color CardColor { get; private set; }
        public Color CardBorderColor { get; private set; }
    }
}
