/*
 * Base class for pages that show one panel per action in a vertical scroll list. InitScreen sets a
 * starting Y. InitPanel then places each panel from the factory at the running _currentPosY and
 * lowers that Y by the height the panel's Init returns. The final depth becomes the scroll content
 * length. Panels keeps every placed panel so that Refresh (run on enable) and Reset can reach
 * them.
 */
using System.Collections.Generic;
using GameSettings;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public abstract class AbstractActionPage : AbstractScreenPage
    {
        [Inject] protected readonly ActionPanelsFactory _panelsFactory;
        [Inject] protected readonly UserActivitiesService _userActivitiesService;

        [SerializeField] protected UserActionType _actionType;
        [SerializeField] protected UserActivityType _userActivityType;
        [SerializeField] protected Transform _panelsParent;

        public List<AbstractScreenPanel> Panels { get; } = new List<AbstractScreenPanel>();

        /// <summary>
        /// Running Y of the next panel. It only goes down, so its absolute value is the total
        /// stacked height.
        /// </summary>
        protected float _currentPosY;

        protected virtual void OnEnable()
        {
            Refresh();
        }

        protected override void Awake()
        {
            base.Awake();

            _userActivitiesService.OnLevelUp += LevelUpHandler;
        }

        private void OnDestroy()
        {
            _userActivitiesService.OnLevelUp -= LevelUpHandler;
        }

        /// <summary>
        /// Only a level-up of this page's own activity type rebuilds the list.
        /// </summary>
        private void LevelUpHandler(UserActivityType activityType)
        {
            if (activityType != _userActivityType)
                return;
            
            Reset();
        }

        /// <summary>
        /// Panels is cleared before Init, so the rebuilt list does not still hold the destroyed
        /// panels.
        /// </summary>
        protected void Reset()
        {
            Panels.ForEach(a => Destroy(a.gameObject));
            Panels.Clear();
            Init();
            
            SetScrollableAreaPos(0);
        }

        protected void Refresh()
        {
            Panels.ForEach(a => a.Refresh());
        }

        protected void RefreshScrollableAreaScale()
        {
            _scrollableArea.ContentLength = Mathf.Abs(_currentPosY);
        }

        /// <summary>
        /// Example: posY -1.78 with two panels whose Init returns 2 each ends at -5.78, giving a
        /// content length of 5.78.
        /// </summary>
        protected void InitScreen<T>(float posY, List<T> actions) where T : AbstractAction
        {
            _currentPosY = posY;

            foreach (var action in actions)
            {
                InitPanel(action);
            }
            
            RefreshScrollableAreaScale();
        }

        protected void InitPanel<T>(T action) where T : AbstractAction
        {
            var panel = _panelsFactory.GetActionPanel(action, _actionType, _userActivityType, action);
            panel.transform.SetParent(_panelsParent);
            panel.transform.localPosition = new Vector3(0, _currentPosY, 0);
            _currentPosY -= panel.Init();
            Panels.Add(panel);
        }
    }
}
