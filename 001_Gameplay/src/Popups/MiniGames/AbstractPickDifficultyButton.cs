/*
 * Base for the buttons that pick a mini game difficulty. On wake it shows the subclass's reward
 * value and enables or disables itself from the subclass's availability check. When the linked
 * start popup reports a watched ad, an available button animates its reward to double. Pressing
 * the button tints its background and passes the difficulty to the popup.
 */
using DG.Tweening;
using GameSettings;
using TMPro;
using UnityEngine;

namespace Popups.MiniGames
{
    public abstract class AbstractPickDifficultyButton: AbstractButton
    {
        [SerializeField] 
        protected BaseStartGamePopup _popup;

        [SerializeField]
        protected global::MiniGames.MiniGameDifficultyId _difficultyId;
        
        [SerializeField]
        protected TextMeshPro _bonusLabel;
        
        [SerializeField]
        protected tk2dBaseSprite _bgSprite;
        
        [SerializeField]
        private GameObject _availableState;
        
        [SerializeField]
        private GameObject _inavailableState;

        [SerializeField] 
        protected TextMeshPro _requirementLabel;
        
        private readonly Color AdsWatchedColor = new Color(0.31f, 0.64f, 0);
        private readonly Color PickedButtonColor = new Color(0.46f, 0.78f, 0);
        
        /// <summary>
        /// This is set only in SetButtonState, and it controls both clicks, through the collider,
        /// and the ad animation.
        /// </summary>
        private bool _available;
        
        protected abstract bool GetDifficultyAvailable();

        protected abstract int GetRewardValue();
        
        protected abstract string GetRequirementString();
        
        protected override void OnEnable()
        {
            base.OnEnable();
            _popup.OnAdsWatched += AdsWatchedHandler;
        }
        
        protected override void OnDisable()
        {
            base.OnDisable();
            _popup.OnAdsWatched -= AdsWatchedHandler;
        }

        private void AdsWatchedHandler()
        {
            if (!_available)
                return;
            
            // Scales the label up over 0.3 s, swaps in the doubled value and AdsWatchedColor at
            // the peak, then scales back over 0.3 s; a reward of 40 becomes 80.
            DOTween.Sequence().
                    Append(_bonusLabel.transform.DOScale(Vector3.one * 1.3f, 0.3f)).
                    AppendCallback(() =>
                    {
                        _bonusLabel.text = (GetRewardValue() * 2).ToString();
                        _bonusLabel.color = AdsWatchedColor;
                    }).
                    Append(_bonusLabel.transform.DOScale(Vector3.one, 0.3f));
        }

        protected override void Awake()
        {
            base.Awake();
            _bonusLabel.text = GetRewardValue().ToString();
            SetButtonState(GetDifficultyAvailable());
        }

        private void SetButtonState(bool state)
        {
            _available = state;
            Collider.enabled =_available;
            _availableState.SetActive(_available);
            
            // The unavailable state object and the requirement label are optional and are skipped
            // when unassigned.
            if (_inavailableState != null)
            {
                _inavailableState.SetActive(!_available);
            }

            // The requirement text is written only when the button is locked, and only on wake,
            // since SetButtonState is called from Awake.
            if (!_available && _requirementLabel != null)
            {
                _requirementLabel.text = GetRequirementString();
            }
        }

        protected override void ButtonAction()
        {
            _bgSprite.color = PickedButtonColor;
            _popup.Pick(_difficultyId);
        }
    }
}
