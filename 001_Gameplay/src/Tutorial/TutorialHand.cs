/*
 * Animated pointer hand. It tilts to face a target, moves back and forth toward it in an endless
 * loop, and fades in or out.
 */
using DG.Tweening;
using UnityEngine;

namespace Tutorial
{
    public class TutorialHand : MonoBehaviour
    {
        private const float ShowingTime = 0.2f;
        private const float MovingTime = 1.0f;

        private const float OffsetDistance = 1.0f;

        [SerializeField] private Transform _handTransform;
        [SerializeField] private tk2dSprite _handSprite;

        private Tween _showingTween;
        private Tween _movingTween;

        public void Show(Vector3 position, Vector3 offset)
        {
            // Rotates so the hand's downward direction lines up with offset. For example,
            // Vector3.down gives 0 degrees and Vector3.right gives 90 degrees about z.
            var offsetAngleByY = Quaternion.FromToRotation(Vector3.down, offset).eulerAngles.z;
            _handTransform.localEulerAngles = Vector3.forward * offsetAngleByY;

            _movingTween?.Kill();
            // Starts one unit away from the target along offset. For a target at (2,3) with offset
            // down, the hand starts at (2,2) and moves to (2,3) and back, looping forever. The
            // current z is kept.
            var fromPosition = position + Vector3.Normalize(offset) * OffsetDistance;
            _handTransform.position = new Vector3(fromPosition.x, fromPosition.y, _handTransform.position.z);
            _movingTween = _handTransform.DOMove(new Vector3(position.x, position.y, _handTransform.position.z), MovingTime)
                .SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Yoyo);

            SetHandAlpha(true);
        }

        public void Hide()
        {
            _movingTween?.Kill();
            SetHandAlpha(false);
        }

        private void SetHandAlpha(bool showed)
        {
            // Killing the previous fade first stops a pending hide from fighting a new show.
            _showingTween?.Kill();
            _showingTween = _handSprite.SetAlpha(showed ? 1.0f : 0.0f, ShowingTime)
                .OnComplete(() => { _showingTween = null; });
        }
    }
}
