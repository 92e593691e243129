/*
 * Extends the wallet view for stats whose progress bar shows two threshold markers and a
 * three-state icon. RefreshBorders places the markers at fixed values of 29.5 and 70.5 on a scale
 * set by the stat's maximum, and centres the label between them. RefreshState picks the icon state
 * from a subclass coefficient compared with 1, and swaps icons only when the state changes,
 * optionally with a pop animation. Subclasses call RefreshState(false) first so an icon exists
 * before animated updates run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Gameplay.Gui.Wallet
{
    public abstract class AbstractWalletViewWithConditions : AbstractWalletView
    {
        /// <summary>
        /// Inspector pairing of an icon object with the state it represents.
        /// </summary>
        [Serializable]
        private class IconData
        {
            #region SerializeField

            [SerializeField]
            private GameObject _icon;

            [SerializeField]
            private State _state;

            #endregion

            #region Propeties

            public GameObject Icon => _icon;

            public State State => _state;

            #endregion
        }

        private enum State
        {
            /// <summary>
            /// Chosen when the coefficient is above 1.
            /// </summary>
            state1,
            /// <summary>
            /// Chosen only when the coefficient equals exactly 1.
            /// </summary>
            state2,
            /// <summary>
            /// Chosen when the coefficient is below 1.
            /// </summary>
            state3,
        }

        /// <summary>
        /// Stat value of the first marker, on the same scale as the max passed to RefreshBorders.
        /// </summary>
        private const float FirstBorderValue = 29.5f;

        private const float SecondBorderValue = 70.5f;

        #region Zenject 

        [Inject]
        protected readonly UserData.UserWalletService _userWalletService;

        #endregion

        #region SerializeField

        [SerializeField]
        [Header("Progress bar")]
        private Transform _firstBorder;
        [SerializeField]
        private Transform _secondBorder;

        [SerializeField]
        private List<IconData> _iconsData = new List<IconData>();
        [SerializeField]
        [Header("Icon")]
        private Transform _iconParent;

        #endregion

        #region private fields

        /// <summary>
        /// Icon currently shown; null until the first SwitchIcon.
        /// </summary>
        private IconData _currentIcon;

        #endregion

        #region Propeties

        /// <summary>
        /// Value compared against 1 to choose the state; each subclass maps it to a wallet
        /// coefficient.
        /// </summary>
        protected abstract float _coef { get;}

        /// <summary>
        /// Bar length in local units when the stat fills it completely.
        /// </summary>
        protected abstract float _totalProgressBarScale { get;}

        #endregion

        #region AbstractWalletViewWithConditions

        protected void RefreshBorders(float maxValue)
        {
            _firstBorder.SetLocalX(GetBorderPos(maxValue, FirstBorderValue));
            _secondBorder.SetLocalX(GetBorderPos(maxValue, SecondBorderValue));
            // The label's world x is set to the midpoint of the two markers' world x positions.
            _label.transform.SetX((_secondBorder.position.x + _firstBorder.position.x) / 2);
        }

        private float GetBorderPos(float maxValue, float borderValue)
        {
            // Position = border / max × scale / 100. With max 100 and scale 372, 29.5 gives 1.0974
            // and 70.5 gives 2.6226 local x.
            return borderValue / maxValue * _totalProgressBarScale / 100;
        }

        private State GetCurrentState()
        {
            return _coef > 1
                ? State.state1
                : _coef < 1
                    ? State.state3
                    : State.state2;
        }

        protected void RefreshState(bool withAnim)
        {
            var currentState = GetCurrentState();

            // Returning early when the state is unchanged keeps frequent value updates from
            // replaying the animation.
            if (_currentIcon != null && currentState == _currentIcon.State)
            {
                return;
            }

            ChangeIcon(currentState, withAnim);
        }

        private void ChangeIcon(State state, bool withAnim)
        {
            if (withAnim)
            {
                // The icon parent grows to 1.2× over 0.3 s and swaps icons at 0.2 s, while still
                // enlarged. It then shrinks back to 1× over 0.2 s, 0.5 s in total.
                DOTween
                    .Sequence()
                    .Append(_iconParent.DOScale(Vector3.one * 1.2f, 0.3f))
                    .InsertCallback(0.2f, () => SwitchIcon(state))
                    .Append(_iconParent.DOScale(Vector3.one, 0.2f));
            }
            else
            {
                SwitchIcon(state);
            }
        }

        private void SwitchIcon(State state)
        {
            if (_currentIcon != null)
            {
                // The previous icon is hidden first, so only one icon is active at a time.
                _currentIcon.Icon.SetActive(false);
            }

            // The first entry configured for the state is used; other entries for the same state
            // stay hidden.
            _currentIcon = _iconsData.FirstOrDefault(a => a.State == state);
            _currentIcon.Icon.SetActive(true);
        }

        #endregion
    }
}
