/*
 * Base class for tappable map buildings. Subclasses say which mini games they stand for through
 * MiniGameCompare, and the map scroll area uses that to find a building to scroll to. On Start,
 * every bubble sprite and label gets SetAlpha(1, 0). BuildingClickEvent logs a "TapBuilding"
 * analytics event.
 */
using System.Collections.Generic;
using Facebook;
using TMPro;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public abstract class AbstractMapButton : AbstractButton
    {
        [Inject(Id = "BottomPanelViewAnchor")] private readonly Transform _bottomPanelViewAnchor;
        [Inject(Id = "TopPanelSmallViewAnchor")] private readonly Transform _topPanelSmallViewAnchor;
        [Inject] private readonly GUIController _guiController;
        [Inject] private readonly FacebookAnalytics _facebookAnalytics;

        [SerializeField] protected GameObject _shadow;
        /// <summary>
        /// Sent as the MapBuildingId parameter of the tap event.
        /// </summary>
        [SerializeField] protected string _buildingId;
        [SerializeField] private List<tk2dBaseSprite> _bubleSprites = new List<tk2dBaseSprite>();
        [SerializeField] private List<TextMeshPro> _bubleLabels = new List<TextMeshPro>();

        public abstract bool MiniGameCompare(MiniGameId miniGameId);
        
        private void Start()
        {
            _bubleSprites.ForEach(a => a.SetAlpha(1, 0));
            _bubleLabels.ForEach(a => a.SetAlpha(1, 0));
        }
        
        protected void BuildingClickEvent()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "MapBuildingId", _buildingId }
            };

            _facebookAnalytics.LogEvent("TapBuilding", parameters: parameters);
        }
    }
}
