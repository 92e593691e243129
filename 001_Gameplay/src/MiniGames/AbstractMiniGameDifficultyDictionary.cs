/*
 * Tracks the difficulty levels of one mini-game in a fixed order and unlocks each level by
 * counting completions of the level before it. Completions are stored in PlayerPrefs under a key
 * built from the mini-game id and the difficulty id. The first level in the list is always open.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MiniGames
{
    public abstract class AbstractMiniGameDifficultyDictionary<T> where T : AbstractMiniGameDifficulty
    {
        /// <summary>
        /// Order matters: the entry before a level in this list is the one that must be completed
        /// to unlock it.
        /// </summary>
        protected List<T> _difficulties;
        protected abstract MiniGameId _miniGameId { get; }

        /// <summary>
        /// For a mini-game id X and difficulty id Y this becomes "COMPLETE_DIFFICULTY_X_Y", both
        /// upper-cased.
        /// </summary>
        const string DifficultyCompletitionFormatPrefs = "COMPLETE_DIFFICULTY_{0}_{1}";

        protected AbstractMiniGameDifficultyDictionary() { }

        public T GetDifficulty(MiniGameDifficultyId miniGameDifficultyId)
        {
            return _difficulties.FirstOrDefault(a => a.MiniGameDifficultyId == miniGameDifficultyId);
        }

        public T GetPreviousDifficulty(MiniGameDifficultyId miniGameDifficultyId)
        {
            int index = _difficulties.FindIndex(a => a.MiniGameDifficultyId == miniGameDifficultyId);
            // FindIndex gives -1 for an unknown id and 0 for the first entry; both return null,
            // and callers treat null as "already open".
            return index > 0 ? _difficulties[index - 1] : null;
        }

        public bool IsDifficultyOpened(MiniGameDifficultyId miniGameDifficultyId)
        {
            var previousDifficulty = GetPreviousDifficulty(miniGameDifficultyId);
            if(previousDifficulty == null)
            {
                return true;
            }
            var previousDifficultyPrefsString = GetPrefsString(previousDifficulty.MiniGameDifficultyId);            
            // A level opens after three completions of the previous level.
            return PlayerPrefs.GetInt(previousDifficultyPrefsString, 0) >= 3;
        }

        public void DifficultyCompletition(MiniGameDifficultyId miniGameDifficultyId)
        {
            var prefsString = GetPrefsString(miniGameDifficultyId);
            PlayerPrefs.SetInt(prefsString, PlayerPrefs.GetInt(prefsString, 0) + 1);
        }
        
        public int GetDifficultyUnlock(MiniGameDifficultyId miniGameDifficultyId)
        {
            var previousDifficulty = GetPreviousDifficulty(miniGameDifficultyId);
            if(previousDifficulty == null)
            {
                return 0;
            }
            var previousDifficultyPrefsString = GetPrefsString(previousDifficulty.MiniGameDifficultyId);
            // Remaining completions needed, e.g. previous level done once gives 3 - 1 = 2. After
            // more than three it would go negative, so the result is clamped at 0.
            return Mathf.Clamp(3 - PlayerPrefs.GetInt(previousDifficultyPrefsString, 0), 0, int.MaxValue);
        }

        string GetPrefsString(MiniGameDifficultyId miniGameDifficultyId) 
            => string.Format(DifficultyCompletitionFormatPrefs, _miniGameId.ToString().ToUpper(), miniGameDifficultyId.ToString().ToUpper());
    }
}
