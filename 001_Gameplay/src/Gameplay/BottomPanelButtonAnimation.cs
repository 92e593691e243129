/*
 * Highlights a bottom-panel button while its screen is open. It grows a sliced sprite's width from
 * 0 to its authored width over 0.4 s and switches the label to the active color. The gameplay
 * scene controller's events drive it while the object is enabled. A show event for the linked
 * button's ScreenId plays the grow, and any hide event collapses the sprite at once.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class BottomPanelButtonAnimation : MonoBehaviour
    {
        private const float ShowTime = 0.4f;
        
        [Inject] private readonly GameplaySceneController _gameplaySceneController;
        
        [SerializeField] private Color _activeColor = Color.white;
        [SerializeField] private Color _inactiveColor = Color.white;
        [SerializeField] private AbstractScreenShowButton _screenShowButton;
        [SerializeField] private TextMeshPro _label;
        [SerializeField] private tk2dSlicedSprite _slicedSprite;

        private Tween _showingTween;

        /// <summary>
        /// Authored width, read in Awake before Hide sets the width to 0. Every grow tweens toward
        /// this value.
        /// </summary>
        private float _cachedDimensionsX;

        /// <summary>
        /// Write-only helper that changes only the sprite's X dimension and keeps its Y.
        /// </summary>
        private float _dimensionsX
        {
            set => _slicedSprite.dimensions = new Vector2(value, _slicedSprite.dimensions.y);
        }
        
        private void Awake()
        {
            _cachedDimensionsX = _slicedSprite.dimensions.x;
            Hide();
            _slicedSprite.gameObject.SetActive(true);
        }

        private void OnEnable()
        {
            _gameplaySceneController.OnScreenShow += ScreenShowHandler;
            _gameplaySceneController.OnScreenHide += ScreenHideHandler;
        }

        private void OnDisable()
        {
            _gameplaySceneController.OnScreenShow -= ScreenShowHandler;
            _gameplaySceneController.OnScreenHide -= ScreenHideHandler;
        }

        private void ScreenShowHandler(ScreenId screenId)
        {
            if (_screenShowButton.ScreenId != screenId)
                return;
            
            Show();
        }

        private void ScreenHideHandler()
        {
            Hide();
        }

        private void Show()
        {
            _label.color = _activeColor;
            _showingTween = DOTween.To(() => 0, value => _dimensionsX = value, _cachedDimensionsX, ShowTime).OnComplete(() => _showingTween = null);
        }
        
        private void Hide()
        {
            // The running grow is killed first so it cannot widen the sprite again after the
            // collapse.
            if (_showingTween != null)
            {
                _showingTween.Kill();
                _showingTween = null;
            }
            
            _dimensionsX = 0;
            _label.color = _inactiveColor;
        }
    }
}
