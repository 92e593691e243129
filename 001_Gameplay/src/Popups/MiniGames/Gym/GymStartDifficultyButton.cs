/*
 * Gym difficulty button. Its availability, reward and requirement text come from the gym
 * difficulty dictionary. The reward shown is the difficulty's health bonus, and a second label
 * shows the difficulty's weight.
 */
using DG.Tweening;
using GameSettings;
using Localization;
using TMPro;
using UnityEngine;

namespace Popups.MiniGames.Gym
{
    public class GymStartDifficultyButton : AbstractPickDifficultyButton
    {
        [Zenject.Inject]
        private readonly ILocalizationController _localizationController;
        
        [Zenject.Inject]
        private readonly global::MiniGames.Gym.GymDifficultyDictionary _difficultyDictionary;

        [SerializeField] 
        private TextMeshPro _weightLabel;
        
        private global::MiniGames.Gym.GymDifficulty _difficulty;
        
        protected override void Awake()
        {
            // The difficulty must be loaded before base.Awake, which reads it through
            // GetRewardValue.
            _difficulty = _difficultyDictionary.GetDifficulty(_difficultyId);
            _weightLabel.text = string.Format(_localizationController.GetText("Minigame.Gym.Weight"), _difficulty.Weight.ToString());
            
            base.Awake();
        }

        protected override bool GetDifficultyAvailable()
        {
            return _difficultyDictionary.IsDifficultyOpened(_difficultyId);
        }

        protected override int GetRewardValue()
        {
            return _difficulty.HealthBonus;
        }

        protected override string GetRequirementString()
        {
            var prevDifficulty = _difficultyDictionary.GetPreviousDifficulty(_difficultyId);
            // No requirement is shown when there is no previous difficulty or that difficulty is
            // still locked, so only the first locked tier after an opened one explains its unlock.
            if (prevDifficulty == null || !_difficultyDictionary.IsDifficultyOpened(prevDifficulty.MiniGameDifficultyId))
                return string.Empty;

            return string.Format(_localizationController.GetText("Minigame.Gym.Desc"), _difficultyDictionary.GetDifficultyUnlock(_difficultyId).ToString(), prevDifficulty.Weight.ToString());
        }
    }
}
