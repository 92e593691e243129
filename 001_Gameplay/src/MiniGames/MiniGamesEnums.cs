/*
 * Mini-game lifecycle states, from start through play to a win or a loss, plus five difficulty
 * ids.
 */
namespace MiniGames
{
    public enum MiniGameState
    {
        start,
        game,
        win,
        loose

    }
    public enum MiniGameDifficultyId
    {
        difficulty1,
        difficulty2,
        difficulty3,
        difficulty4,
        difficulty5
    }
}
