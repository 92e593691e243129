/*
 * Plays a good- or bad-weather animation for a random event, waiting until the event's popup
 * closes. The effect event stores the outcome and sets a pending flag. The popup-close handler
 * fires the matching animator trigger once, and only for the SimpleRandomEvent popup.
 */
using Gameplay.RandomEvents;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class RandomEventsVisualHandler : MonoBehaviour
    {
        [Inject]
        private readonly PopupManager _popupManager;
        [Inject]
        private readonly RandomEventsService _randomEventsService;

        [SerializeField]
        private Animator _goodWeatherAnimator;
        [SerializeField]
        private Animator _badWeatherAnimator;

        /// <summary>
        /// Pending flag set by an effect and cleared when its animation is triggered.
        /// </summary>
        private bool _needToShow;
        /// <summary>
        /// Outcome of the latest effect: true picks the good-weather animator.
        /// </summary>
        private bool _cachedStatus = true;

        #region MonoBehaviour

        private void OnEnable()
        {
            _popupManager.OnPopupClose += PopupCloseHandler;
            _randomEventsService.OnRandomEventEffect += RandomEventEffectHandler;
        }

        private void OnDisable()
        {
            _popupManager.OnPopupClose -= PopupCloseHandler;
            _randomEventsService.OnRandomEventEffect -= RandomEventEffectHandler;
        }

        #endregion

        #region RandomEventsVisualHandler

        private void RandomEventEffectHandler(bool status)
        {
            _needToShow = true;
            // Several effects before the popup closes overwrite each other; only the last status
            // is animated.
            _cachedStatus = status;
        }

        private void PopupCloseHandler(PopupId popupId)
        {
            // Other popups, or this popup closing with nothing pending, leave the state untouched.
            if (!_needToShow || popupId != PopupId.SimpleRandomEvent)
            {
                return;
            }

            // Cleared before triggering, so one effect plays its animation only once.
            _needToShow = false;

            if (_cachedStatus)
            {
                _goodWeatherAnimator.SetTrigger("anim");
            }
            else
            {
                _badWeatherAnimator.SetTrigger("anim");
            }
        }

        #endregion
    }
}
