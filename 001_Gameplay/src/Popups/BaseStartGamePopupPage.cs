/*
 * Shows one page of the start-game sequence: its description is typed out character by character,
 * then a continue object appears. A click while typing finishes the text at once. A click after
 * typing tells the owning StartGamePopup to move to the next page.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
using Zenject;

namespace Popups
{
    public class BaseStartGamePopupPage : MonoBehaviour
    {
        private const float TextShowingSpeed = 20f;
        [SerializeField] protected StartGamePopup _startGamePopup;
        [SerializeField] private TextMeshPro _descriptionLabel;
        [SerializeField] protected GameObject _continueGameObject;
        protected bool _completed;
        protected Tween _textShowTween;

        public void Show()
        {
            gameObject.SetActive(true);
            
            // Hides all characters first so the text stays invisible during the tween's one-second
            // delay.
            _descriptionLabel.SetMaxVisibleCharacters(0);

            // Speed-based, so the duration scales with text length: at 20 characters per second, a
            // 60-character description takes 3 seconds after the delay.
            _textShowTween = DOTween.To(() => 0,
                value => _descriptionLabel.SetMaxVisibleCharacters(value),
                _descriptionLabel.text.Length,
                TextShowingSpeed)
                .SetSpeedBased().SetEase(Ease.Linear)
                .SetDelay(1f)
                .OnComplete(EndTextTyping);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void StopTextTyping()
        {
            _completed = true;
            _startGamePopup.CompletePage();
        }

        protected void EndTextTyping()
        {
            // Reached both from the tween's OnComplete and from Click; clearing the field marks
            // typing as finished for Click.
            if (_textShowTween != null)
            {
                _textShowTween.Kill();
                _textShowTween = null;
            }
            _descriptionLabel.SetMaxVisibleCharacters(_descriptionLabel.text.Length);
            _continueGameObject.SetActive(true);
        }

        /// <summary>
        /// First click during typing skips to the full text; once _textShowTween is null, a click
        /// completes the page.
        /// </summary>
        public virtual void Click()
        {
            if (_textShowTween == null)
            {
                _completed = true;
                _startGamePopup.CompletePage();
            }
            else
                EndTextTyping();
        }
    }
}
