/*
 * End-of-game popup for mini games. At creation Zenject passes the restart callback, game id, win
 * flag, currency type and bonus. The popup shows the win or loss object, writes the signed bonus
 * into every result label, and greys out the restart button when the game is not available.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Popups.MiniGames
{
    public class BaseEndGamePopup: PopupScreenWindow
    {
        [Inject]
        private readonly PopupManager _popupManager;

        [Inject]
        private readonly MiniGamesService _miniGamesService;

        [SerializeField] 
        private GameObject _winObj;
        
        [SerializeField] 
        private GameObject _lossObj;

        [SerializeField] 
        private tk2dBaseSprite _restartButtonSprite;

        [SerializeField] 
        private Collider _restartButtonCollider;
        
        [SerializeField]
        private List<TextMeshPro> _resultLabels = new List<TextMeshPro>();

        private System.Action _restartCallback;

        private bool _restarted;
        
        [Inject]
        private void InjectionParams(System.Action restartCallback, MiniGameId miniGameId, bool result, CurrencyType currencyType, int bonusValue)
        {
            _restartCallback = restartCallback;
            _winObj.SetActive(result);
            _lossObj.SetActive(!result);

            // The sign comes from the result, not from the bonus: a win with -30 shows +30, and a
            // loss with 30 shows -30.
            var resultString = string.Format("{0}{1}", result ? "+" : "-", Mathf.Abs(bonusValue));
            _resultLabels.ForEach(a => a.text = resultString);

            var gameAvailable = _miniGamesService.IsGameAvailable(miniGameId);
            _restartButtonSprite.SetSprite(gameAvailable ? "buttonBlue" : "buttonGray");
            _restartButtonCollider.enabled = gameAvailable;
        }

        public void RestartButtonClick()
        {
            // This guard against repeated taps makes the restart callback run once, after the
            // popup closes.
            if (_restarted)
                return;

            _restarted = true;
            _popupManager.ClosePopup(() =>
            {
                _restartCallback();
            });
        }
    }
}
