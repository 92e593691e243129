/*
 * Seven slot reel symbols; Cherry is 0, so it is the default.
 */
namespace MiniGames.Slots
{

    public enum SlotsValue
    {
        Cherry,
        Lemon,
        Bell,
        Bar1,
        Bar2,
        Bar3,
        Seven
    }
}
