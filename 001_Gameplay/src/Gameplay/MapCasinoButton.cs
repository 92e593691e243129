/*
 * Casino building on the map. A tap is logged first. It opens the casino popup only while roulette
 * is available, and the mini-game-closed popup for roulette otherwise.
 */
using UserData;
using Zenject;

namespace Gameplay
{
    public class MapCasinoButton : MapMiniGameWithTimerButton
    {
        [Inject] private readonly PopupManager _popupManager;
        [Inject] private readonly MiniGamesService _miniGamesService;
        
        protected override void ButtonAction()
        {
            BuildingClickEvent();
            
            if (!_miniGamesService.IsGameAvailable(MiniGameId.roulette))
            {
                _popupManager.ShowPopup(PopupId.MiniGameClosed, null, MiniGameId.roulette);
                return;
            }
            
            _popupManager.ShowPopup(PopupId.Casino);
        }

        /// <summary>
        /// Either casino game matches this button when the map scrolls to a mini game.
        /// </summary>
        public override bool MiniGameCompare(MiniGameId miniGameId) => miniGameId == MiniGameId.slots || miniGameId == MiniGameId.roulette;
    }
}
