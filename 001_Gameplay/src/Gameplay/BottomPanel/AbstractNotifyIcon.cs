/*
 * Base for bottom-panel badges that show an icon when a subclass-defined condition holds. While
 * the icon is shown, it pulses in an endless loop. Subclasses decide when to call Refresh, and
 * Start calls it once so the badge is correct from the first frame. The looping tween is stored so
 * it is not restarted while running, and it is killed when the badge is hidden or destroyed.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Gameplay.BottomPanel
{
    public abstract class AbstractNotifyIcon : MonoBehaviour
    {
        #region SerializeField

        [SerializeField]
        private GameObject _icon;

        #endregion

        #region private fields

        private Sequence _iconSequence;

        #endregion

        #region MonoBehaviour

        private void Start()
        {
            Refresh();
        }

        private void OnDestroy()
        {
            // Killing the sequence keeps DOTween from animating a transform whose object is being
            // destroyed.
            _iconSequence?.Kill();
        }

        #endregion

        #region AbstractNotifyIcon

        /// <summary>
        /// True means the badge should be visible.
        /// </summary>
        protected abstract bool GetCurrentState();

        protected void Refresh()
        {
            if (GetCurrentState())
            {
                _icon.SetActive(true);

                // If a pulse is already running, the icon is only re-activated and the current
                // loop continues.
                if (_iconSequence != null)
                {
                    return;
                }

                // The scale is reset so a new pulse always starts from normal size.
                _icon.transform.localScale = Vector3.one;
                // One cycle is the random 0–0.5 s wait, 0.5 s growing to 1.3× and 0.5 s shrinking
                // back (two yoyo loops), then a 2 s pause. Restart repeats the whole cycle, the
                // random wait included, so a cycle lasts 3–3.5 s.
                var randomValue = Random.Range(0f, 0.5f);

                _iconSequence = DOTween.Sequence()
                    .AppendInterval(randomValue)
                    .Append(_icon.transform.DOScale(Vector3.one * 1.3f, 0.5f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear))
                    .AppendInterval(2)
                    .SetLoops(-1, LoopType.Restart);
            }
            else
            {
                // The reference is cleared after Kill, so the next visible state builds a fresh
                // sequence.
                _iconSequence?.Kill();
                _iconSequence = null;
                _icon.SetActive(false);
            }
        }
        #endregion
    }
}
