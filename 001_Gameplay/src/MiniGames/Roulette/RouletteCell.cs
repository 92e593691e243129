/*
 * Holds one roulette cell's number and color group, set in the constructor and read-only to other
 * code.
 */
namespace MiniGames.Roulette
{
    public class RouletteCell
    {
        public RouletteCell(int value, RouletteCellColor color)
        {
            Value = value;
            Color = color;
        }

        public int Value { get; private set; }
        public RouletteCellColor Color { get; private set; }
    }
}
