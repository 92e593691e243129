/*
 * Map button tied to one mini game chosen in the inspector. Pressing it asks the mini game service
 * for that game's level id, starts loading the level through the level changer, then fires the
 * building click event. MiniGameCompare lets callers find the button for a given mini game id.
 */
using TMPro;
using UnityEngine;
using Zenject;
using UserData;

namespace Gameplay
{
    public class MapMiniGameButton : AbstractMapButton
    {
        #region FIELDS

        [SerializeField]
        protected MiniGameId _miniGameId;

        [Inject]
        private readonly LevelChanger _levelChanger;

        [Inject]
        protected readonly MiniGamesService _miniGamesService;

        #endregion

        #region METHODS

        protected override void ButtonAction()
        {
            LoadMiniGame();
            BuildingClickEvent();
        }

        protected void LoadMiniGame()
        {
            _levelChanger.StartLoadLevel(_miniGamesService.GetMiniGameLevelId(_miniGameId), true);
        }

        public override bool MiniGameCompare(MiniGameId miniGameId)
        {
            return _miniGameId == miniGameId;
        }

        #endregion
    }
}
