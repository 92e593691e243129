/*
 * Base for spinning objects. Spin kills any running rotation tween, starts a new one from the
 * subclass and calls RotationStarted. When the tween completes it clears the reference and calls
 * RotationEnded. A killed tween does not run its OnComplete, so an interrupted spin never calls
 * RotationEnded.
 */
using DG.Tweening;
using UnityEngine;

namespace MiniGames.Roulette
{
    public abstract class AbstractSpinObject : MonoBehaviour
    {
        [SerializeField] protected Transform _rotatedObject;

        private Tween _rotationTween;

        protected abstract Tween GetRotationTween();
        
        public void Spin()
        {
            if (_rotationTween != null)
                _rotationTween.Kill();

            _rotationTween = GetRotationTween().OnComplete(() =>
            {
                _rotationTween = null;
                RotationEnded();
            });
            
            RotationStarted();
        }

        protected virtual void RotationStarted()
        {
            
        }

        protected virtual void RotationEnded()
        {
            
        }
    }
}
