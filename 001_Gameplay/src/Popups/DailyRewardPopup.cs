/*
 * Daily reward popup. On show, each day view is refreshed from the entry counter. The Get button
 * credits that day's bonus, marks it received and closes the popup one second later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using DG.Tweening;

namespace Popups
{
    public class DailyRewardPopup : PopupScreenWindow
    {
        [Inject]
        private readonly PopupManager _popupManager;

        [Inject]
        private readonly UserSessionInfoService _userSessionInfoService;
        
        [Inject]
        private readonly UserData.UserWalletService _userWalletService;

        [SerializeField]
        private Collider _buttonGetCollider;
        
        [SerializeField]
        private List<DailyRewardView> _rewardViews = new List<DailyRewardView>();
        
        protected override void OnShow(System.Action callback)
        {
            base.OnShow(callback);
            
            _rewardViews.ForEach(a => a.Refresh(_userSessionInfoService.DailyEntryCounter));
        }

        public void GetRewardButtonClick()
        {
            // The collider is turned off at once so a second tap cannot credit the bonus twice.
            _buttonGetCollider.enabled = false;
            StartCoroutine(GetRewardCoroutine());
        }
        
        private IEnumerator GetRewardCoroutine()
        {
            var rewardView = _rewardViews.FirstOrDefault(a => a.DayId == _userSessionInfoService.DailyEntryCounter);
            if (rewardView != null)
            {
                // Passing the counter plus one redraws today's view as completed before the bonus
                // is credited.
                rewardView.Refresh(_userSessionInfoService.DailyEntryCounter + 1);
            }

            // The bonus is read for the current counter before DailyBonusReceived runs.
            _userWalletService.Money += _userSessionInfoService.GetDailyBonusValue(_userSessionInfoService.DailyEntryCounter);
            _userSessionInfoService.DailyBonusReceived();
            yield return new WaitForSeconds(1f);
            
            _popupManager.ClosePopup(null);
        }
    }
}
