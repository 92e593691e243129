/*
 * General button that opens one configured screen and passes the page id serialized for that
 * screen type.
 */
using Zenject;
using UnityEngine;

namespace Gameplay
{
    public class ScreenShowButton : AbstractScreenShowButton
    {
        [Inject] private readonly GameplaySceneController _sceneController;

        /// <summary>
        /// Each page field is read only when _screenId is the screen it belongs to.
        /// </summary>
        [SerializeField] private ScreenHappinessAndHealthPageId _happinessAndHealthPageId;
        [SerializeField] private ScreenActivitiesPageId _activitiesPageId;
        [SerializeField] private ScreenShopPageId _shopPageId;
        [SerializeField] private ScreenWorkPageId _workPageId;

        [SerializeField] private ScreenId _screenId;
        
        public override ScreenId ScreenId => _screenId;

        protected override void ButtonAction()
        {
            switch (_screenId)
            {
                case ScreenId.happinessAndHealth: ShowScreenWithPage((int) _happinessAndHealthPageId); break ;
                case ScreenId.activities:         ShowScreenWithPage((int) _activitiesPageId); break ;
                case ScreenId.shop:               ShowScreenWithPage((int) _shopPageId); break;
                case ScreenId.work:               ShowScreenWithPage((int) _workPageId); break;
                // These screens always open at page 0. A ScreenId not listed falls out of the
                // switch, and the tap does nothing.
                case ScreenId.relations:
                case ScreenId.map: 
                case ScreenId.achivements:        ShowScreenWithPage(0); break ;
            }
        }
    }
}
