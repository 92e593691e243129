/*
 * Holds one karaoke color scheme and hands out note and button colors for the active and inactive
 * states.
 */
using UnityEngine;

namespace MiniGames.Karaoke
{
    public class KaraokeColorData
    {
        private readonly Color _noteDarkColor;
        private readonly Color _noteInactiveColor;
        private readonly Color _noteActiveColor;
        private readonly Color _noteActiveBorderColor;
        
        private readonly Color _buttonInactiveColor;
        private readonly Color _buttonActiveColor;

        public KaraokeColorData(Color noteDarkColor, Color noteInactiveColor, Color noteActiveColor, Color noteActiveBorderColor,
            Color buttonInactiveColor, Color buttonActiveColor)
        {
            _noteDarkColor = noteDarkColor;
            _noteInactiveColor = noteInactiveColor;
            _noteActiveColor = noteActiveColor;
            _noteActiveBorderColor = noteActiveBorderColor;
            _buttonInactiveColor = buttonInactiveColor;
            _buttonActiveColor = buttonActiveColor;
        }

        /// <summary>
        /// An active note gets a dark sign on an active-colored card with the active border. An
        /// inactive note swaps this: an inactive-colored sign on a dark card with an
        /// inactive-colored border. Each call builds a new KaraokeNoteColor.
        /// </summary>
        public KaraokeNoteColor GetNoteColor(bool isActive)
        {
            return isActive 
                ? new KaraokeNoteColor(_noteDarkColor, _noteActiveColor, _noteActiveBorderColor)
                : new KaraokeNoteColor(_noteInactiveColor, _noteDarkColor, _noteInactiveColor);
        }

        /// <summary>
        /// The button has only its two colors, one for each state.
        /// </summary>
        public Color GetButtonColor(bool isActive)
        {
            return isActive ? _buttonActiveColor : _buttonInactiveColor;
        }
    }
}
