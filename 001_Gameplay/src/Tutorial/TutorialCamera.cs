/*
 * Shows and hides the tutorial overlay: a root object plus a shadow fade. It exposes the Unity
 * camera and shadow, and lets callers set the tk2dCamera auto-scale mode. _isShowed makes repeated
 * Show or Hide calls no-ops. Hide turns the root off only after the shadow fade finishes.
 */
using UnityEngine;

namespace Tutorial
{
    public class TutorialCamera : MonoBehaviour
    {
        [SerializeField] private GameObject _root;
        [SerializeField] private Camera _camera;
        [SerializeField] private tk2dCamera _tk2dCamera;
        [SerializeField] private TutorialShadow _tutorailShadow;

        private bool _isShowed;

        public Camera Camera => _camera;
        public TutorialShadow TutorialShadow => _tutorailShadow;

        public void Show()
        {
            if (_isShowed) return;
            _isShowed = true;
            _root.SetActive(true);
            _tutorailShadow.SetShadowState(true);
        }

        public void Hide()
        {
            if (!_isShowed) return;
            _isShowed = false;
            // The root is deactivated in the fade's completion. If Show runs during this fade,
            // SetShadowState kills the tween before it completes, so the callback never runs and
            // the root stays active.
            _tutorailShadow.SetShadowState(false, () =>
            {
                _root.SetActive(false);
            });
        }

        public void SetCameraAutoScaleMode(tk2dCameraResolutionOverride.AutoScaleMode autoScaleMode)
        {
            _tk2dCamera.CurrentResolutionOverride.autoScaleMode = autoScaleMode;
        }
    }
}
