/*
 * Base class for career activity pages whose action list depends on the current level. Init asks
 * the subclass for the actions of the current level. When there are none, it shows the max-level
 * object instead of the next-level info. It then fills the level label and lays out panels from Y
 * -2.04. OnShow scrolls to the top, then draws attention to the first panel not yet completed.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using GameSettings;
using Localization;
using TMPro;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public abstract class AbstractUserActivityPage : AbstractActionPage
    {
        [Inject] private readonly ILocalizationController _localizationController;
        
        [SerializeField] private GameObject _maxLevelObj;
        [SerializeField] private GameObject _nextLevelInfo;
        [SerializeField] private TextMeshPro _activityLevelLabel;

        protected abstract List<AbstractAction> GetActions();

        public override void Init()
        {
            var actions = GetActions();
            
            _maxLevelObj.SetActive(actions.IsNullOrEmpty());
            _nextLevelInfo.SetActive(!actions.IsNullOrEmpty());

            if (_activityLevelLabel != null)
                _activityLevelLabel.text = string.Format(_localizationController.GetText("Career.Head.CurrentLevel"),
                    _userActivitiesService.GetActivityLevel(_userActivityType));
            
            InitScreen(-2.04f, actions);
        }

        protected override void OnShow(object[] args)
        {
            var panel = Panels.FirstOrDefault(a => a.CurrentPanelState != ScreenPanelState.Completed);
            
            SetScrollableAreaPos(0);

            if (panel == null)
                return;
            
            // A panel within the visible length minus a 4-unit margin pulses at once. Example:
            // with a visible length of 10, a panel at y -5 pulses in place, while one at y -7 is
            // first scrolled to over 0.5 s.
            if (Mathf.Abs(panel.transform.localPosition.y) <= _scrollableArea.VisibleAreaLength - 4)
            {
                if (!IsActionAvailable(panel))
                    return;
                
                panel.PulseAnimation();
            }
            else
            {
                ScrollTo(panel.transform, 0.5f).OnComplete(() =>
                {
                    if (!IsActionAvailable(panel))
                        return;
                
                    panel.PulseAnimation();
                });
            }
        }

        /// <summary>
        /// Returns false for panels that are not action panels, so those never pulse.
        /// </summary>
        private bool IsActionAvailable(AbstractScreenPanel screenPanel)
        {
            var actionPanel = screenPanel as AbstractActionPanel;

            return actionPanel != null && _userActivitiesService.IsActionAvailable(actionPanel.AbstractAction);
        }
    }
}
