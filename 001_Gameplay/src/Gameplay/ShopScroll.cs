/*
 * Horizontal paged carousel of shop page panels inside a container. While pressed, the container
 * follows the finger in Update. On release it snaps either to the neighbour page, for a fast
 * swipe, or to the nearest page. The arrow buttons step one page with wrap-around. _isScrollActive
 * is shared between dragging and the DOTween snap: it is turned off while a snap tween runs and
 * back on when the tween completes or a new press kills it. UpdateScrollArea must run after items
 * are added so that they are laid out at multiples of _offset.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Gameplay
{
    [SelectionBase]
    public class ShopScroll : AbstractToucheObject
    {
        [Inject] private readonly GUIController _guiController;
        [SerializeField] [Header ("Container, items")]
        private Transform _container;

        [SerializeField] private List<ShopGoodsPagePanel> _items = new List<ShopGoodsPagePanel> ();
        [SerializeField] private Vector3 _itemScale = Vector3.one;

        [SerializeField] [Header ("Settings")]
        private float _offset;

        [SerializeField] private DG.Tweening.Ease _moveModel;
        [SerializeField] private float _smoothScrollTime = 0.2f;
        [SerializeField] [Header ("Control buttons")]
        private float _controllButtonScrollTime = 0.5f;
        [SerializeField] private tk2dUIItem _toRigthButton;
        [SerializeField] private tk2dUIItem _toLeftButton;
        [SerializeField] private bool _isScrollActive = true;
        public event Action OnStartScroll = () => { };
        public event Action OnEndScroll = () => { };
        private Vector3 _startTouchPos;
        /// <summary>
        /// Drag limit: the container is clamped to x in [-_scrollLenght, 0].
        /// </summary>
        private float _scrollLenght;
        private float _lastScrollPos;
        /// <summary>
        /// Difference between the finger's x and the container's x at press time, so dragging moves
        /// the container without a jump.
        /// </summary>
        private float _deltaPos;
        private float _touchLenght;
        private float _timeOnInputStart;
        private List<Collider> _colliders = new List<Collider> ();
        private Tween _tween;

        public bool IsScrollActive
        {
            get => _isScrollActive;
            set => _isScrollActive = value;
        }

        public int ElemsCount => _items.Count;
        public float Offset => _offset;
        public float ScrollVelocity { get; private set; }

        public int CurrentID { get; private set; }
        public ShopGoodsPagePanel CurrentPanel => _items [CurrentID];

        public void AddItem (ShopGoodsPagePanel item)
        {
            _items.Add (item);
        }

        public void UpdateScrollArea ()
        {
            // The drag range spans two offsets beyond the item count. Example: 4 items with offset
            // 3 allow x down to -18.
            _scrollLenght = _offset * (_items.Count + 2);
            var idx = 0;
            _items.ForEach (a =>
            {
                a.transform.localScale = _itemScale;
                // Items are placed left to right. Example: offset 3 puts items at 0, 3, 6 and so
                // on, keeping each one's y and z.
                a.transform.localPosition = new Vector3 (_offset * idx++, a.transform.localPosition.y, a.transform.localPosition.z);
                // Colliders are appended on every call.
                _colliders.Add (a.GetComponent<Collider> ());
            });
        }

        protected override void OnEnable ()
        {
            base.OnEnable ();

            if (_toRigthButton != null)
            {
                _toRigthButton.OnClick += ToRight;
            }

            if (_toLeftButton != null)
            {
                _toLeftButton.OnClick += ToLeft;
            }
        }

        protected override void OnDisable ()
        {
            base.OnDisable ();

            if (_toRigthButton != null)
            {
                _toRigthButton.OnClick -= ToRight;
            }

            if (_toLeftButton != null)
            {
                _toLeftButton.OnClick -= ToLeft;
            }
        }

        protected override void Presed ()
        {
            if (_tween != null)
            {
                _tween.Kill ();
                _isScrollActive = true;
            }

            _startTouchPos = _guiController.GetInputPos ();
            _deltaPos = _startTouchPos.x - _container.transform.localPosition.x;
            _timeOnInputStart = Time.time;
            OnStartScroll ();
        }

        protected override void Action () { }

        protected override void Released ()
        {
            _deltaPos = 0;
            var inputPos = _guiController.GetInputPos ().x;
            var time = Time.time;
            _touchLenght = Mathf.Abs (inputPos - _startTouchPos.x);

            var value = Mathf.Abs (_container.localPosition.x);
            // A swipe faster than 20 units per second moves one page in the swipe direction.
            // Example: 3 units in 0.1 s with the finger moving left gives CurrentID + 1, clamped
            // to the last page. Slower releases round to the nearest page. Example: container x -7
            // with offset 3 gives 7 / 3 ≈ 2.33, so page 2.
            var target = _touchLenght / (time - _timeOnInputStart) > 20 ? Mathf.Clamp (CurrentID - (inputPos - _startTouchPos.x < 0 ? -1 : 1), 0, ElemsCount - 1) : Mathf.RoundToInt (value / _offset);

            MoveToPos (target, _smoothScrollTime);
        }

        private void Update ()
        {
            // Velocity is the absolute world x change since the previous frame. It is not scaled
            // by time.
            ScrollVelocity = Math.Abs (_lastScrollPos - _container.position.x);
            _lastScrollPos = _container.position.x;

            if (!_isScrollActive || !_isPressed)
            {
                return;
            }

            var inputPos = _guiController.GetInputPos ().x;
            // The finger position minus the stored delta gives the container x, clamped to the
            // drag range.
            _container.transform.localPosition =
                new Vector3 (Mathf.Clamp (inputPos - _deltaPos, -_scrollLenght, 0), _container.transform.localPosition.y, _container.transform.localPosition.z);

            if (inputPos - _deltaPos > 0 || inputPos - _deltaPos < _scrollLenght)
            {
                _deltaPos = inputPos - _container.transform.localPosition.x;
            }
        }

        public void MoveToPos (int newPos, float time, Action callback = null)
        {
            // Out-of-range targets wrap around. Example: with 5 items, moving right from page 4
            // goes to page 0, and moving left from page 0 goes to page 4.
            if (newPos >= ElemsCount)
            {
                newPos = 0;
            } else if (newPos < 0)
            {
                newPos = ElemsCount - 1;
            }

            // Dragging is disabled until the snap completes. CurrentID changes at once, before the
            // motion ends.
            _isScrollActive = false;
            CurrentID = newPos;
            _tween = _container.DOLocalMoveX (-newPos * _offset, time, false).SetEase (_moveModel).OnComplete (() =>
            {
                _tween = null;
                _isScrollActive = true;
                // The caller's callback runs before OnEndScroll listeners.
                callback?.Invoke ();
                OnEndScroll ();
            });
        }

        public void MoveToPos (int newPos)
        {
            // Unlike the animated overload, out-of-range indices are ignored, not wrapped. This
            // jump is instant and raises no events.
            if (newPos > ElemsCount - 1 || newPos < 0)
            {
                return;
            }

            CurrentID = newPos;
            _container.transform.localPosition = new Vector3 (-newPos * _offset, _container.transform.localPosition.y, _container.transform.localPosition.z);
            _isScrollActive = true;
        }

        public void MoveToPos (string goodsId)
        {
            var itemIndex = _items.FindIndex (a => a.ShopGood.Id == goodsId);
            // FindIndex returns -1 when no panel has the id. The clamp turns that into 0, so an
            // unknown id shows the first item.
            MoveToPos(Mathf.Clamp(itemIndex, 0, int.MaxValue));
        }

        private void ToLeft ()
        {
            OnStartScroll ();
            // OnStartScroll fires before the move so listeners see the start of button scrolls
            // too.
            MoveToPos (CurrentID - 1, _controllButtonScrollTime);
        }

        private void ToRight ()
        {
            OnStartScroll ();
            MoveToPos (CurrentID + 1, _controllButtonScrollTime);
        }
    }
}
