/*
 * Badge that lights up while at least one activity at its highest level has its current action
 * available. Instead of refreshing on every event, handlers for clicks, purchases and energy,
 * happiness, health and money changes only set a flag. A coroutine started in Start checks that
 * flag every half second and calls Refresh, so bursts of wallet changes lead to at most one
 * recompute per tick.
 */
using GameSettings;
using System.Collections;
using System.Linq;
using UnityEngine;
using UserData;
using Zenject;

namespace Gameplay.BottomPanel
{
    public class CareerNotifyIcon : AbstractNotifyIcon
    {
        [Inject]
        private readonly Settings _settings;
        [Inject]
        private readonly UserWalletService _userWalletService;
        [Inject]
        private readonly UserActivitiesService _activitiesService;

        #region private fields

        /// <summary>
        /// Set by any of the subscribed events and read by the polling loop in Start.
        /// </summary>
        private bool _needToRefresh;

        #endregion

        #region MonoBehaviour

        private void OnEnable()
        {
            _activitiesService.OnClickAction += ActivitiesClickActionHandler;
            _userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
            _userWalletService.OnEnergyValueChanged += RefreshHandler;
            _userWalletService.OnHappinessValueChanged += RefreshHandler;
            _userWalletService.OnHealthValueChanged += RefreshHandler;
            _userWalletService.OnMoneyValueChanged += RefreshHandler;
        }

        private void OnDisable()
        {
            _activitiesService.OnClickAction -= ActivitiesClickActionHandler;
            _userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
            _userWalletService.OnEnergyValueChanged -= RefreshHandler;
            _userWalletService.OnHappinessValueChanged -= RefreshHandler;
            _userWalletService.OnHealthValueChanged -= RefreshHandler;
            _userWalletService.OnMoneyValueChanged -= RefreshHandler;
        }

        /// <summary>
        /// Declaring Start as an IEnumerator makes Unity run it as a coroutine. It refreshes once
        /// immediately, then loops for the component's lifetime.
        /// </summary>
        private IEnumerator Start()
        {
            Refresh();
            while (true)
            {
                // The half-second wait bounds how often the activity scan in GetCurrentState runs,
                // however many events fire.
                yield return new WaitForSeconds(0.5f);

                if (_needToRefresh)
                {
                    Refresh();
                }
            }
        }

        #endregion

        #region CareerNotifyIcon

        /// <summary>
        /// The activity type and action id are ignored; any click only marks the badge for
        /// re-checking.
        /// </summary>
        private void ActivitiesClickActionHandler(UserActivityType userActivityType, string actionId)
        {
            RefreshHandler();
        }

        /// <summary>
        /// Purchases of any goods type mark the badge, since buying can change what an action
        /// requires.
        /// </summary>
        private void GoodsPurchasedHandler(ShopGoodsType shopGoodsType, string id)
        {
            RefreshHandler();
        }

        /// <summary>
        /// Also subscribed directly to the four wallet value events, which carry no arguments.
        /// </summary>
        private void RefreshHandler()
        {
            _needToRefresh = true;
        }

        protected override bool GetCurrentState()
        {
            // Each activity returned by GetMaxLevelActivities is passed to
            // IsCurrentActionAvailable. Any stops at the first true, and an empty list gives
            // false, which hides the badge.
            return _activitiesService.GetMaxLevelActivities().Any(_activitiesService.IsCurrentActionAvailable);
        }
        #endregion
    }
}
