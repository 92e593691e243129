/*
 * Rewarded-ad button on a mini game start popup. While ads are on cooldown, it disables itself and
 * shows a timer that updates every second. When a rewarded ad with its tag finishes, it tells the
 * popup that an ad was watched, records the view in the mini game service and refreshes, which may
 * start a new cooldown.
 */
using Popups.MiniGames;
using TMPro;
using UnityEngine;

namespace Popups.MiniGames.Gym
{
    public class MiniGamesAdsButton : AbstractButton
    {
        private const string MiniGamesAdsTag = "mini_game_ads";

        [Zenject.Inject]
        private readonly AdvertismentController _advertismentController;
        
        [Zenject.Inject]
        private readonly UserData.MiniGamesService _miniGamesService;

        [SerializeField]
        private MiniGameId _miniGameId;
        
        [SerializeField] 
        private BaseStartGamePopup _popup;
        
        [SerializeField] 
        private GameObject _cooldownObj;

        [SerializeField]
        private TextMeshPro _timerLabel;
        
        /// <summary>
        /// The flag is set by the reward event and consumed by the close event, so each reward is
        /// acted on once.
        /// </summary>
        private bool _rewardRecieved;

        protected override void OnEnable()
        {
            base.OnEnable();
            _advertismentController.OnRewardRecieved += RewardRecievedHandler;
            _advertismentController.OnClosed += ClosedHandler; 
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            _advertismentController.OnRewardRecieved -= RewardRecievedHandler;
            _advertismentController.OnClosed -= ClosedHandler;
        }

        protected override void Awake()
        {
            base.Awake();
            Refresh();
        }

        private void Refresh()
        {
            var adsAvailable = _miniGamesService.IsAdsAvailable(_miniGameId);
            
            Collider.enabled = adsAvailable;
            _cooldownObj.SetActive(!adsAvailable);
            
            if (!adsAvailable)
            {
                // The first tick comes after 0.05 s, and the timer repeats until
                // UpdateAdsCooldownLabel sees ads available again.
                InvokeRepeating("UpdateAdsCooldownLabel", 0.05f, 1f);
            }
        }
        
        private void RewardRecievedHandler(int amount, string tag)
        {
            // Rewards for ads opened with other tags are ignored.
            if (!string.Equals(tag, MiniGamesAdsTag))
                return;

            _rewardRecieved = true;
        }   
        
        private void ClosedHandler(Advertisment.AdType adType)
        {
            if (adType != Advertisment.AdType.Rewarded || !_rewardRecieved)
                return;
            // The flag is cleared before acting so a later close without a new reward does
            // nothing.
            _rewardRecieved = false;
            
            _popup.AdsWatched();
            _miniGamesService.AdsWatched(_miniGameId);
            Refresh();
        }
                
        protected override void ButtonAction()
        {
            _advertismentController.ShowForced(Advertisment.AdType.Rewarded, MiniGamesAdsTag);
        }

        private void UpdateAdsCooldownLabel()
        {
            if (!_miniGamesService.IsAdsAvailable(_miniGameId))
            {
                _timerLabel.text = _miniGamesService.GetAdsTimerString(_miniGameId);
                return;
            }

            CancelInvoke("UpdateAdsCooldownLabel");
            // Refresh turns the collider back on and hides the cooldown object now that ads are
            // available.
            Refresh();
        }
    }
}
