/*
 * Mini game map button that can be locked. While the service reports the game unavailable, it
 * shows a shadow and a countdown label, and pressing it opens the closed popup instead of loading
 * the game. Refresh runs on Awake, on the service's session-change event for this game, and when
 * the countdown tick finds the game open again.
 */
using TMPro;
using UnityEngine;
using Zenject;
using UserData;

namespace Gameplay
{
    public class MapMiniGameWithTimerButton : MapMiniGameButton
    {
        #region FIELDS

        [SerializeField]
        private TextMeshPro _timerLabel;

        [Inject]
        private readonly PopupManager _popupManager;

        #endregion

        #region PROPERTIES

        public bool IsAvailable => _miniGamesService.IsGameAvailable(_miniGameId);

        #endregion

        #region UNITY

        protected override void OnEnable()
        {
            base.OnEnable();

            _miniGamesService.OnMiniGameSessionsChanged += MiniGameSessionsChangedHandler;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _miniGamesService.OnMiniGameSessionsChanged -= MiniGameSessionsChangedHandler;
        }

        protected override void Awake()
        {
            base.Awake();

            Refresh();
        }

        #endregion

        #region METHODS

        private void MiniGameSessionsChangedHandler(MiniGameId miniGameId)
        {
            if (miniGameId != _miniGameId)
                return;

            Refresh();
        }

        private void Refresh()
        {
            bool available = _miniGamesService.IsGameAvailable(_miniGameId);

            _shadow.SetActive(!available);

            // Cancelling first stops repeated refreshes from stacking several repeating timers.
            CancelInvoke(nameof(UpdateAdsCooldownLabel));
            // The first tick comes after 0.05 s so the label fills almost at once, then repeats
            // every second.
            if (!available)
                InvokeRepeating(nameof(UpdateAdsCooldownLabel), 0.05f, 1f);
        }

        protected override void ButtonAction()
        {
            BuildingClickEvent();

            if (!_miniGamesService.IsGameAvailable(_miniGameId))
            {
                _popupManager.ShowPopup(PopupId.MiniGameClosed, null, _miniGameId);
                return;
            }

            LoadMiniGame();
        }

        private void UpdateAdsCooldownLabel()
        {
            if (!_miniGamesService.IsGameAvailable(_miniGameId))
            {
                _timerLabel.text = _miniGamesService.GetRestoreGameTimer(_miniGameId);
            }
            else
            {
                // Once the game reopens, the tick stops itself and Refresh hides the shadow
                // without restarting the timer.
                CancelInvoke(nameof(UpdateAdsCooldownLabel));
                Refresh();
            }
        }

        #endregion
    }
}
