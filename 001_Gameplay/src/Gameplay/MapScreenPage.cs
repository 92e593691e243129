/*
 * Map screen page that refreshes the scrollable map each time it is shown. When the first show
 * argument is a mini game id, it also scrolls the map to that game.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class MapScreenPage : AbstractScreenPage
    {
        #region FIELDS

        [SerializeField]
        private ScreenMapScrollableArea _mapScrollableArea;

        #endregion

        #region PROPERTIES

        public override int PageId => (int)ScreenPageId.Map;

        #endregion

        #region METHODS

        public override void Init()
        {

        }

        protected override void OnShow(object[] args)
        {
            _mapScrollableArea.UpdateScrollView();

            if (args.Length == 0)
                return;

            var miniGameId = (MiniGameId)args[0];

            _mapScrollableArea.ScrollTo(miniGameId, 0);
        }
        #endregion
    }

}
