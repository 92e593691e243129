/*
 * Drags the map container with the input, keeps it inside the borders, and lets it glide after
 * release. Presed stops any glide and seeds a two-entry history of input positions. Each Update
 * while pressed moves the container by the input delta and shifts that history. Released turns the
 * latest delta into a 0.3 s easing glide. UpdateScrollView must run before any drag, because
 * borders left at zero pin the container to 0.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    public class ScreenMapScrollableArea : AbstractToucheObject
    {
        [Inject(Id = "BottomPanelViewAnchor")] private readonly Transform _bottomPanelViewAnchor;
        [Inject(Id = "TopPanelViewAnchor")] private readonly Transform _topPanelViewAnchor;
        [Inject] private readonly GUIController _guiController;

        [SerializeField] private Transform _container;
        [SerializeField] private Vector2 _mapNativeSize;
        [SerializeField] private List<AbstractMapButton> _miniGameButtons = new List<AbstractMapButton>();
        
        /// <summary>
        /// Holds two positions between Presed and Released: the input of the last two frames,
        /// oldest first.
        /// </summary>
        private List<Vector3> _previousScrollPos = new List<Vector3>();
        private Vector3 _startScrollPos;
        /// <summary>
        /// How far the input must move from the press point before the touch counts as a scroll.
        /// </summary>
        private float StartScrollDelta = 0.1f;
        private bool _scrollStarted;
        private Vector2 _borderX;
        private Vector2 _borderY;
        private Tween _tween;
        
        public void UpdateScrollView()
        {
            var sizeX = _mapNativeSize.x / 100;
            var sizeY = _mapNativeSize.y / 100;

            // Example: a native width of 2048 gives 20.48. On a screen 10 wide, the container may
            // move 5.24 either way. The Y range is also shifted by the panel anchors.
            var borderX = (sizeX - _guiController.ScreenExtents.width) / 2;
            _borderX = new Vector2(-borderX, borderX);

            var borderY = (sizeY - _guiController.ScreenExtents.height) / 2;
            _borderY = new Vector2(-borderY + _topPanelViewAnchor.localPosition.y, borderY + _bottomPanelViewAnchor.localPosition.y);
        }

        private void TranslatePos(Vector3 offset)
        {
            _container.Translate(offset);
            ClampPos();
        }

        private void ClampPos()
        {
            _container.localPosition = new Vector3(Mathf.Clamp(_container.localPosition.x, _borderX.x, _borderX.y),
                Mathf.Clamp(_container.localPosition.y, _borderY.x, _borderY.y), _container.localPosition.z);
        }

        private void CheckScrollStart(Vector3 currentScrollPos)
        {
            if (_scrollStarted)
                return;

            if (Vector3.Distance(_startScrollPos, currentScrollPos) <= StartScrollDelta)
                return;

            _scrollStarted = true;
            // Called once per drag, when the scroll starts.
            tk2dUIManager.Instance.OverrideClearAllChildrenPresses(_uiItem);
        }

        protected override void Presed()
        {
            if (_tween != null)
            {
                _tween.Kill();
                _tween = null;
            }
            
            _startScrollPos = _guiController.GetInputPos();

            // Added twice so Update can read index 1 from the first frame onward.
            _previousScrollPos.Add(_startScrollPos);
            _previousScrollPos.Add(_startScrollPos);
        }

        protected override void Action()
        {
        }

        protected override void Released()
        {
            _scrollStarted = false;
            
            if (_previousScrollPos.IsNullOrEmpty())
                return;
            
            // Delta over about the last two frames. The tween eases it to zero while translating
            // by it on each update, so the map keeps sliding and slows down.
            var offset = _guiController.GetInputPos() - _previousScrollPos[0];

            _tween = DOTween.To(() => offset, value => offset = value, Vector3.zero, 0.3f)
                .SetEase(Ease.OutSine)
                .OnUpdate(() => TranslatePos(offset))
                .OnComplete(() => _tween = null);

            _previousScrollPos.Clear();
        }

        private void Update()
        {
            if (!_isPressed)
                return;
            
            var currentPos = _guiController.GetInputPos();
            // Translating by current minus previous position makes the container follow the input.
            var offset = _previousScrollPos[1] - currentPos;
            TranslatePos(-offset);
            CheckScrollStart(_previousScrollPos[1]);
            _previousScrollPos.RemoveAt(0);
            _previousScrollPos.Add(currentPos);
        }

        #region Publics

        public void ScrollTo(MiniGameId miniGameId, float time = 0)
        {
            var button = _miniGameButtons.FirstOrDefault(a => a.MiniGameCompare(miniGameId));

            if (button == null)
                return;
                
            ScrollTo(button.transform, time);
        }
        
        public void ScrollTo(Transform tr, float time = 0)
        {
            if (!tr.IsChildOf(transform))
                return;
            
            // Negating the target's local position brings that point to the container's origin. Z
            // keeps the container's own depth.
            Vector3 trPos = new Vector3(-tr.localPosition.x, -tr.localPosition.y, _container.localPosition.z);

            _tween = _container.DOLocalMove(trPos, time)
                .OnUpdate(ClampPos)
                .OnComplete(() => _tween = null);
        }
        
        #endregion
    }
}
