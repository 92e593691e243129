/*
 * Popup shown while a mini game is locked. Once Zenject supplies the game id, it counts the
 * restore timer down every second and offers a rewarded ad. When that ad closes after a reward
 * with this popup's tag, the popup closes and the game is restored with the CountRestoredByAds
 * amount from the game's settings.
 */
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Popups
{
    public class MiniGameClosedPopup : PopupScreenWindow
    {
        private const string RewardAdTag = "minigame_open";
        
        [Inject]
        private readonly MiniGamesService _miniGamesService;    
        
        [Inject]
        private readonly AdvertismentController _advertismentController;    
        
        [Inject]
        private readonly PopupManager _popupManager;    
        
        [SerializeField]
        private TextMeshPro _timerLabel;

        private MiniGameId _miniGameId;

        private bool _rewardRecieved;

        [Inject]
        private void InjectionParams(MiniGameId miniGameId)
        {
            _miniGameId = miniGameId;
            
            // The first tick runs after 0.01 s, then every second.
            InvokeRepeating("UpdateCooldownLabel", 0.01f, 1f);
        }

        private void UpdateCooldownLabel()
        {
            if (!_miniGamesService.IsGameAvailable(_miniGameId))
            {
                _timerLabel.text = _miniGamesService.GetRestoreGameTimer(_miniGameId);
                return;
            }

            // Once the game is available again, the repetition stops and the label is fixed at
            // 00:00.
            CancelInvoke("UpdateCooldownLabel");
            _timerLabel.text = "00:00";
        }
        
        private void OnEnable()
        {
            _advertismentController.OnRewardRecieved += AdRewardRecievedHandler;
            _advertismentController.OnClosed += AdClosedHandler;
        }
        
        private void OnDisable()
        {
            _advertismentController.OnRewardRecieved -= AdRewardRecievedHandler;
            _advertismentController.OnClosed -= AdClosedHandler;
        }
        
        public void GetByAds()
        {
            // The flag is cleared before each ad so a reward from an earlier ad does not count.
            _rewardRecieved = false;
            _advertismentController.ShowForced(Advertisment.AdType.Rewarded, RewardAdTag);
        }
        
        private void AdRewardRecievedHandler(int amount, string tag)
        {
            if (!string.Equals(RewardAdTag, tag))
                return;

            _rewardRecieved = true;
        }   
        
        private void AdClosedHandler(Advertisment.AdType adType)
        {
            // The reward and close events arrive separately; the game is restored only when a
            // rewarded ad closes after a matching reward.
            if (adType != Advertisment.AdType.Rewarded || !_rewardRecieved)
                return;
            
            _popupManager.ClosePopup(null);
            _miniGamesService.RestoreGame(_miniGameId, _miniGamesService.GetMiniGameSettings(_miniGameId).CountRestoredByAds, false);
        }
    }
}
