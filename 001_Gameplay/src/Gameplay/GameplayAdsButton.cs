/*
 * Shows a rewarded-ad button that pays money. It is hidden while no rewarded ad is available or
 * while a cooldown since the last reward is running. The controller's reward event, filtered by
 * tag, stamps the reward time in the session info, and the later close of a rewarded ad adds the
 * reward to the wallet. A poll started in Awake re-evaluates visibility every second, and the
 * label follows work changes.
 */
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Gameplay
{
    public class GameplayAdsButton : AbstractButton
    {
        /// <summary>
        /// The tag separates this button's rewards from other ad requests that share the same
        /// controller.
        /// </summary>
        private const string AdsTag = "money_reward";
        private const int AdsCooldownInSeconds = 1800;
        private const int DefaultAdsReward = 500;

        [Inject]
        private readonly ITimeService _timeService;
        [Inject]
        private readonly AdvertismentController _advertismentController;
        [Inject]
        private readonly UserWalletService _userWalletService;
        [Inject]
        private readonly UserSessionInfoService _userSessionInfoService;
        [Inject]
        private readonly UserWorkService _userWorkService;

        [SerializeField]
        private GameObject _visualObj;
        [SerializeField]
        private TextMeshPro _rewardLabel;

        private bool _rewardRecieved;

        /// <summary>
        /// Pays the current salary, or 500 when the salary is 0; the close handler computes the
        /// same value inline.
        /// </summary>
        private int _currentReward => _userWorkService.CurrentSalary == 0 ? DefaultAdsReward : _userWorkService.CurrentSalary;

        protected override void OnEnable()
        {
            base.OnEnable();
            _advertismentController.OnClosed += ClosedHandler;
            _advertismentController.OnRewardRecieved += RewardRecievedHandler;
            _userWorkService.OnChangeWork += RefreshRewardLabel;
            RefreshRewardLabel();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            _advertismentController.OnClosed -= ClosedHandler;
            _advertismentController.OnRewardRecieved -= RewardRecievedHandler;
            _userWorkService.OnChangeWork -= RefreshRewardLabel;
        }

        private void RefreshRewardLabel()
        {
            _rewardLabel.text = _currentReward.ToString();
        }

        private void RewardRecievedHandler(int amount, string tag)
        {
            if (!string.Equals(AdsTag, tag))
            {
                return;
            }

            _rewardRecieved = true;
            _userSessionInfoService.LastAdsRewardShowed = _timeService.CurrentDateTime;
        }

        /// <summary>
        /// Money is added on close, not on the reward event, and only after a matching reward;
        /// clearing the flag makes one view pay once.
        /// </summary>
        private void ClosedHandler(Advertisment.AdType adType)
        {
            if (adType != Advertisment.AdType.Rewarded || !_rewardRecieved)
            {
                return;
            }

            _rewardRecieved = false;
            _userWalletService.Money += _userWorkService.CurrentSalary == 0 ? DefaultAdsReward : _userWorkService.CurrentSalary;
        }

        protected override void Awake()
        {
            base.Awake();
            InvokeRepeating(nameof(UpdateState), 0.05f, 1f);
        }

        private void UpdateState()
        {
            // Visible only when more than 1800 s have passed since the stamp: a reward at time T
            // keeps the button hidden until just after T plus 30 minutes.
            var visible = _advertismentController.IsAvailable(Advertisment.AdType.Rewarded) &&
                (_timeService.CurrentDateTime - _userSessionInfoService.LastAdsRewardShowed).TotalSeconds > AdsCooldownInSeconds;
            Collider.enabled = visible;
            _visualObj.SetActive(visible);
        }

        protected override void ButtonAction()
        {
            _advertismentController.ShowForced(Advertisment.AdType.Rewarded, AdsTag);
        }
    }
}
