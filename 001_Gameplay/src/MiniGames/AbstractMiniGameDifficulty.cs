/*
 * Base for a mini-game difficulty entry, holding the id it is set once with at construction.
 */
using UnityEngine;

namespace MiniGames
{
    public abstract class AbstractMiniGameDifficulty
    {
        public MiniGameDifficultyId MiniGameDifficultyId { get; private set; }

        public AbstractMiniGameDifficulty (MiniGameDifficultyId miniGameDifficultyId)
        {
            MiniGameDifficultyId = miniGameDifficultyId;            
        }
    }
}
