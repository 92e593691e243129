/*
 * Roulette cell colors and chip denominations. Chip none is 0, so an unset chip defaults to none.
 */
namespace MiniGames.Roulette
{
    public enum RouletteCellColor
    {
        zero,
        red,
        black
    }
    public enum RouletteChipPar
    {
        none,
        bet1,
        bet5,
        bet10,
        bet25,
        bet50,
        bet100,
        bet250,
        bet500
    }
}
