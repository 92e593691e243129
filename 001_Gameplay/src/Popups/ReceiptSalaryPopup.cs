/*
 * Shows the salary about to be paid, offers to double it through a rewarded ad, and pays out when
 * the popup hides. The amount is read live from UserWorkService and doubled once _salaryDoubled is
 * set. Ad events are subscribed only while the popup is enabled. A reward with the matching tag
 * sets a flag, and the following ad-close event applies the doubling and animates the label.
 * Hiding first flies money particles toward the show waypoint. RecieptSalary runs only in the base
 * hide completion, after the caller's callback.
 */
using Gameplay;
using System.Collections;
using System.Collections.Generic;
using Tutorial;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UserData;
using Zenject;

namespace Popups
{
    public class ReceiptSalaryPopup : PopupScreenWindow
    {
        private const string RewardAdTag = "double_salary";
        private const float MoneyParticlesMoveTime = 1f;

        [Inject] private readonly TutorialController _tutorialController;
        [Inject] private readonly UserWalletService _userWalletService;
        [Inject] private readonly UserWorkService _userWorkService;
        [Inject] private readonly AdvertismentController _advertismentController;
        [Inject] private readonly PopupManager _popupManager;
        [Inject] private readonly GUIController _guiController;
        [Inject(Id = "SalaryPopupShowWp")] private readonly Transform _salaryPopupShowWp;
        [SerializeField] private TextMeshPro _salaryLabel;
        [SerializeField] private Transform _salaryFrame;
        [SerializeField] private GameObject _doubleFrame;
        [SerializeField] private Transform _moneyParticlesStartWp;
        [SerializeField] private List<Transform> _moneyParticles = new List<Transform>();
        private bool _rewardRecieved;
        private bool _salaryDoubled;

        /// <summary>
        /// Example: a CurrentSalary of 300 displays as 300, and as 600 after doubling.
        /// </summary>
        private int _currentSalary { get { return _userWorkService.CurrentSalary * (_salaryDoubled ? 2 : 1); } }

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

        protected override void OnShow(System.Action callback)
        {
            // During the tutorial the double option is hidden, and the salary frame is placed at
            // the same y the doubling animation ends at.
            if (!_tutorialController.IsTutorialCompleted)
            {
                _doubleFrame.SetActive(false);
                _salaryFrame.transform.SetLocalY(-4.35f);
            }

            if (_isShowSound && _soundManager != null)
                _soundManager.PlaySfx("ui_popupShow");

            // The window starts at the waypoint's x and y with its own z, at zero scale, then
            // grows while moving to _showedPos, so it appears to emerge from that point.
            _window.position = new Vector3(_salaryPopupShowWp.position.x,
                _salaryPopupShowWp.position.y,
                _window.position.z);
            _window.localScale = Vector3.zero;
            _window.DOScale(Vector3.one, _showTime).SetEase(Ease.Linear);
            _window.DOLocalMove(_showedPos, _showTime)
                .SetEase(_showEase)
                .OnComplete(() =>
                {
                    if (callback != null)
                        callback();
                });

            _salaryLabel.text = _currentSalary.ToString();
        }

        protected override void OnHide(System.Action callback)
        {
            StartCoroutine(OnHideCoroitine(callback));
        }

        private IEnumerator OnHideCoroitine(System.Action callback)
        {
            // Uses the camera rendering the popup, which is the tutorial camera before the
            // tutorial is completed. The waypoint is converted from the UI camera's screen space
            // into that camera's world space, so particles land on the same on-screen spot.
            var camera = _tutorialController.IsTutorialCompleted
                ? _popupManager.PopupCamera.Camera
                : _tutorialController.TutorialCamera.Camera;
            var screenPoint = _guiController.UiCamera.WorldToScreenPoint(_salaryPopupShowWp.position);
            var salaryPoint = camera.ScreenToWorldPoint(screenPoint);

            _moneyParticles.ForEach(particle =>
            {
                particle.position = _moneyParticlesStartWp.position;
                // Keeps each particle's own z so only x and y follow the converted point.
                particle.MoveBySpline(new Vector3(salaryPoint.x, salaryPoint.y, particle.position.z), MoneyParticlesMoveTime);
                particle.DOScale(Vector3.one, _hideTime);
            });

            // Starts the shrink so it ends together with the move: if _hideTime were 0.3, the wait
            // would be 0.7 seconds.
            yield return new WaitForSeconds(MoneyParticlesMoveTime - _hideTime);
            _moneyParticles.ForEach(a => a.DOScale(Vector3.zero, _hideTime));
            // The payout runs inside the base hide completion, after the caller's callback, and
            // passes whether the salary was doubled.
            base.OnHide(() =>
            {
                if (callback != null)
                {
                    callback();
                }
                _userWorkService.RecieptSalary(_salaryDoubled);
            });
        }

        /// <summary>
        /// Rewards for other ad tags are ignored.
        /// </summary>
        private void AdRewardRecievedHandler(int amount, string tag)
        {
            if (!string.Equals(RewardAdTag, tag))
                return;

            _rewardRecieved = true;
        }

        /// <summary>
        /// The ad close arrives as a separate event; doubling applies only if a matching reward
        /// came first, and closing without one changes nothing.
        /// </summary>
        private void AdClosedHandler(Advertisment.AdType adType)
        {
            if (!_rewardRecieved)
                return;

            _salaryDoubled = true;
            _doubleFrame.SetActive(false);
            // The frame slides over 0.5 seconds, then the label pops to 1.2 scale and back; at 0.6
            // seconds, mid-pop, the text switches to the doubled amount.
            DOTween.Sequence()
                .Append(_salaryFrame.transform.DOLocalMoveY(-4.35f, 0.5f))
                .Append(_salaryLabel.transform.DOScale(Vector3.one * 1.2f, 0.2f))
                .Append(_salaryLabel.transform.DOScale(Vector3.one, 0.2f))
                .InsertCallback(0.6f, () => { _salaryLabel.text = _currentSalary.ToString(); });
        }

        public void DoubleByAds()
        {
            // Clears the flag so a reward from an earlier ad cannot double this salary.
            _rewardRecieved = false;
            _advertismentController.ShowForced(Advertisment.AdType.Rewarded, RewardAdTag);
        }

        public void ReceiptSalary()
        {
            // Closing starts the OnHide particle flow, which pays the salary.
            _popupManager.ClosePopup();
        }
    }
}
