/*
 * Maps a 0..1 value onto a three-stop ramp, the red color at 0, orange at 0.5 and green at 1, by
 * linear interpolation inside whichever half the value falls in.
 */
using UnityEngine;

namespace MiniGames.Gym
{
    public class GymButtonColor
    {
        private readonly Color _greenColor;
        private readonly Color _orangeColor;
        private readonly Color _redColor;

        public GymButtonColor(Color greenColor, Color orangeColor, Color redColor)
        {
            _greenColor = greenColor;
            _orangeColor = orangeColor;
            _redColor = redColor;
        }

        public Color GetColor(float value)
        {
            Color startColor;
            Color finalColor;
            float t;
            // Example: 0.75 gives t = 0.5, halfway from orange to green; exactly 0.5 takes the
            // else branch with t = 1, so both halves meet at orange.
            if (value > 0.5f)
            {
                t = (value - 0.5f) / 0.5f;
                startColor = _orangeColor;
                finalColor = _greenColor;
            }
            else
            {
                t = value / 0.5f;
                startColor = _redColor;
                finalColor = _orangeColor;
            }

            // Color.Lerp clamps t to 0..1, so values below 0 give red and values above 1 give
            // green.
            return Color.Lerp(startColor, finalColor, t);
        }
    }
}
