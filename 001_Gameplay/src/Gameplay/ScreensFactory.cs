/*
 * Holds the seven inspector-assigned screens, initializes each one in Start, and maps a ScreenId
 * to its screen.
 */
using UnityEngine;

namespace Gameplay
{
    public class ScreensFactory : MonoBehaviour
    {
        [SerializeField] private Screen _happinessAndHealthScreen;
        [SerializeField] private Screen _relationsScreen;
        [SerializeField] private Screen _activitiesScreen;
        [SerializeField] private Screen _shopScreen;
        [SerializeField] private Screen _workScreen;
        [SerializeField] private Screen _mapScreen;
        [SerializeField] private Screen _achivementScreen;

        /// <summary>
        /// Each page gets its Init here, in Start. Because of that, any caller that shows a screen
        /// before Start runs would reach uninitialized pages.
        /// </summary>
        private void Start()
        {
            _happinessAndHealthScreen.Init ();
            _relationsScreen.Init ();
            _activitiesScreen.Init ();
            _shopScreen.Init ();
            _workScreen.Init ();
            _mapScreen.Init ();
            _achivementScreen.Init ();
        }
        
        public Screen GetScreen (ScreenId screenId)
        {
            switch ( screenId )
            {
                case ScreenId.happinessAndHealth:
                    return _happinessAndHealthScreen;
                case ScreenId.relations:
                    return _relationsScreen;
                case ScreenId.activities:
                    return _activitiesScreen;
                case ScreenId.shop:
                    return _shopScreen;
                case ScreenId.work:
                    return _workScreen;
                case ScreenId.map:
                    return _mapScreen;
                case ScreenId.achivements:
                    return _achivementScreen;
                // Any ScreenId without a case returns null, so callers must check the result.
                default:
                    return null;
            }
        }
    }
}
