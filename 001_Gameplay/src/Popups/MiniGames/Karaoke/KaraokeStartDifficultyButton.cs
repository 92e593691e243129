/*
 * Karaoke difficulty button. Its availability, happiness reward and requirement text come from the
 * karaoke difficulty dictionary.
 */
using DG.Tweening;
using GameSettings;
using Localization;
using TMPro;
using UnityEngine;

namespace Popups.MiniGames.Karaoke
{
    public class KaraokeStartDifficultyButton : AbstractPickDifficultyButton
    {
        [Zenject.Inject]
        private readonly ILocalizationController _localizationController;
        
        [Zenject.Inject]
        private readonly global::MiniGames.Karaoke.KaraokeDifficultyDictionary _difficultyDictionary;

        private global::MiniGames.Karaoke.KaraokeDifficulty _difficulty;
        
        protected override void Awake()
        {
            // The difficulty is loaded before base.Awake, which calls GetRewardValue and so reads
            // _difficulty.
            _difficulty = _difficultyDictionary.GetDifficulty(_difficultyId);
            base.Awake();
        }

        protected override bool GetDifficultyAvailable()
        {
            return _difficultyDictionary.IsDifficultyOpened(_difficultyId);
        }

        protected override int GetRewardValue()
        {
            return _difficulty.Happiness;
        }

        protected override string GetRequirementString()
        {
            var prevDifficulty = _difficultyDictionary.GetPreviousDifficulty(_difficultyId);
            // Requirement text appears only for the tier right after an opened one; otherwise it
            // is empty.
            if (prevDifficulty == null || !_difficultyDictionary.IsDifficultyOpened(prevDifficulty.MiniGameDifficultyId))
                return string.Empty;

            // Only the unlock value fills the karaoke text, whereas the gym button also passes the
            // previous difficulty's weight.
            return string.Format(_localizationController.GetText("Minigame.Karaoke.Desc"), _difficultyDictionary.GetDifficultyUnlock(_difficultyId).ToString());
        }
    }
}
