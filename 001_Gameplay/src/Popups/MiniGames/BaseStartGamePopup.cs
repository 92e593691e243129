/*
 * Start popup for mini games. Difficulty buttons call Pick and ad buttons call AdsWatched; the
 * first pick closes the popup and reports the ad flag and the difficulty to the injected callback.
 */
using System;

namespace Popups.MiniGames
{
    public class BaseStartGamePopup: PopupScreenWindow
    {
        private bool _picked;
        
        private System.Action<bool, global::MiniGames.MiniGameDifficultyId> _pickDifficultyCallback;

        /// <summary>
        /// The event starts with an empty handler so it can be raised with no subscribers.
        /// </summary>
        public event Action OnAdsWatched = () => { };

        public bool IsAdsWatched { get; private set; }

        [Zenject.Inject]
        protected readonly PopupManager _popupManager;

        [Zenject.Inject]
        private void InjectionParams(System.Action<bool, global::MiniGames.MiniGameDifficultyId> pickDifficultyCallback)
        {
           _pickDifficultyCallback = pickDifficultyCallback; 
        }
        
        public void Pick(global::MiniGames.MiniGameDifficultyId difficultyId)
        {
            if (_picked)
                return;

            _picked = true;
            
            _popupManager.ClosePopup(() =>
            {
                // IsAdsWatched is read when the close callback runs, not when Pick is called.
                _pickDifficultyCallback(IsAdsWatched, difficultyId);
            });
        }
        
        public void AdsWatched()
        {
            IsAdsWatched = true;
            OnAdsWatched();
        }
    }
}
