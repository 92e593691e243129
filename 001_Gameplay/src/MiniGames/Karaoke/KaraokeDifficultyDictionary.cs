/*
 * Builds the five karaoke difficulty levels in its constructor and gives karaoke as its mini-game
 * id to the base lookup.
 */
using System.Collections.Generic;

namespace MiniGames.Karaoke
{
    public class KaraokeDifficultyDictionary : AbstractMiniGameDifficultyDictionary<KaraokeDifficulty>
    {
        public KaraokeDifficultyDictionary()
        {
            // From level to level, clicks rise from 15 to 35, speed from 16 to 24, lines from 3 to
            // 6 and happiness from 3 to 12. The maximum delay shrinks until it equals the 0.5
            // minimum at the top level.
            _difficulties = new List<KaraokeDifficulty>()
            {
                new KaraokeDifficulty(MiniGameDifficultyId.difficulty1, 15, 16f, 0.5f, 1.2f, 6.5f, 5.2f, 3, 3),
                new KaraokeDifficulty(MiniGameDifficultyId.difficulty2, 20, 18f, 0.5f, 1.0f, 6.5f, 5.2f, 3, 5),
                new KaraokeDifficulty(MiniGameDifficultyId.difficulty3, 25, 20f, 0.5f, 0.8f, 6.5f, 5.2f, 4, 7),
                new KaraokeDifficulty(MiniGameDifficultyId.difficulty4, 30, 22f, 0.5f, 0.7f, 6.5f, 5.2f, 5, 9),
                new KaraokeDifficulty(MiniGameDifficultyId.difficulty5, 35, 24f, 0.5f, 0.5f, 6.5f, 5.2f, 6, 12)
            };
        }

        protected override MiniGameId _miniGameId
        {
            get { return MiniGameId.karaoke; }
        }
    }
}
