/*
 * Popup whose button closes it and, in the close callback, opens the map screen page with the
 * roulette mini game and queues the casino popup.
 */
using Gameplay;
using Zenject;

namespace Popups
{
    public class VisitCasinoPopup : PopupScreenWindow
    {
        [Inject]
        private readonly PopupManager _popupManager;
        [Inject]
        private readonly GameplaySceneController _gameplaySceneController;

        public void VisitCasinoButton()
        {
            _popupManager.ClosePopup(() =>
            {
                _gameplaySceneController.ShowScreen(ScreenId.map, (int)ScreenPageId.Map, MiniGameId.roulette);
                _gameplaySceneController.AddPopupToQueue(PopupId.Casino);
            });
        }
    }
}
