/*
 * Tutorial speech box. It scales in, types the step's text out at a fixed speed, then either ends
 * the step by itself or shows a continue marker and waits for a shadow click. _isShowed tracks
 * whether the box is up. _isShowing blocks clicks until the scale-in completes. _textShowTween is
 * non-null only while typing is underway. Showing while already visible first hides, then re-shows
 * with the new step.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Tutorial
{
    public class TutorialText : MonoBehaviour
    {
        private const float TextShowingSpeed = 20.0f;

        [SerializeField] private Transform _rootTransform;
        [SerializeField] private tk2dSlicedSprite _bgSprite;
        [SerializeField] private TMPro.TextMeshPro _label;
        [SerializeField] private GameObject _continueObject;

        private Tween _scalingTween;
        private Tween _textShowTween;

        private bool _isShowed;
        private bool _isShowing;
        private TutorialTextStep _currentTextStep;

        public void Show(TutorialTextStep textStep)
        {
            if (_isShowed)
            {
                // Re-entry runs after the hide completes, which resets _isShowed so the second
                // call takes the normal path.
                Hide(() => { Show(textStep);});
                return;
            }

            _isShowed = true;
            _isShowing = true;
            _currentTextStep = textStep;

            _continueObject.SetActive(false);
            _rootTransform.SetY(_currentTextStep.PosY);
            // The text is cleared to invisible before it is swapped in, so the old text does not
            // flash while the box scales.
            _label.SetMaxVisibleCharacters(1000, 0.0f);
            _label.SetAlpha(0.0f);
            _label.text = _currentTextStep.Text;
            
            SetState(true, StartTextTyping);
            // Runs alongside the scale-in and measures the new text's height for the background.
            StartCoroutine(UpdateBgSprite());
        }

        public void Hide(System.Action callback = null)
        {
            SetState(false, () =>
            {
                _isShowed = false;
                callback?.Invoke();
            });
        }

        /// <summary>
        /// Waits until the end of the frame so TextMeshPro has laid out the new text before
        /// renderedHeight is read. For example, a height of 1.5 gives a background height of
        /// 1.5*100+80=230 and a continue-marker y of -0.65.
        /// </summary>
        private IEnumerator UpdateBgSprite()
        {
            yield return new WaitForEndOfFrame();
            float height = _label.renderedHeight;
            _bgSprite.dimensions = new Vector2(_bgSprite.dimensions.x, height * 100.0f + 8.0f * 10.0f);
            _continueObject.transform.SetLocalY(-height/2 + 0.1f);
        }

        private void StartTextTyping()
        {
            _label.SetAlpha(1.0f);
            _label.SetMaxVisibleCharacters(0);
            // Typing begins now, so clicks from here on can skip it.
            _isShowing = false;
            // Speed-based at 20 characters per second after a 0.5 s delay, so 60 characters take
            // about 3.5 s in total.
            _textShowTween = DOTween.To(() => 0, value => { _label.SetMaxVisibleCharacters(value);
                }, _label.text.Length, TextShowingSpeed).SetSpeedBased().SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(EndTextTyping);
        }

        private void EndTextTyping()
        {
            // Also reached from a click mid-typing. Killing the tween there stops it from calling
            // this method a second time.
            if (_textShowTween != null)
            {
                _textShowTween.Kill();
                _textShowTween = null;
            }
            _label.SetMaxVisibleCharacters(_label.text.Length);

            if (_currentTextStep.AutoComplete)
            {
                _currentTextStep.EndStep();
            }
            else
            {
                _continueObject.SetActive(true);
            }
        }

        private void SetState(bool state, System.Action callback = null )
        {
            _scalingTween?.Kill();
            // Killing the previous scale drops its callback. A Hide during scale-in therefore
            // means StartTextTyping never runs.
            _scalingTween = _rootTransform.DOScale(state ? Vector3.one : Vector3.zero, 0.2f).OnComplete(() =>
            {
                callback?.Invoke();
                _scalingTween = null;
            });
        }

        public void ShadowClick()
        {
            // Clicks are ignored while the box is hidden or still scaling in.
            if (!_isShowed || _isShowing) return;

            // A first click during typing reveals the full text. The next click ends the step.
            if (_textShowTween != null)
            {
                EndTextTyping();
            }
            else
            {
                _currentTextStep.EndStep();
            }
        }
    }
}
