/*
 * Shows the player's name and age, with age as whole years plus months taken from progress toward
 * the next birthday. The name is set once in Awake, and only if the user person exists. The age
 * label is rebuilt on age changes and on energy changes.
 */
using Localization;
using TMPro;
using UnityEngine;
using Zenject;
using UserData;

namespace Gameplay.Gui
{
    public class UserAgeView : AbstactView
    {
        #region SerializeField

        /// <summary>
        /// Used to fetch the localized age template on every refresh.
        /// </summary>
        [Inject]
        private readonly ILocalizationController _localizationController;
        [Inject]
        private readonly UserData.UserPersonalityService _userPersonalityService;
        [Inject]
        private readonly UserData.UserWalletService _userWalletService;
        [SerializeField] 
        private TextMeshPro _nameLabel;

        #endregion

        #region MonoBehaviour

        protected override void OnEnable()
        {
            base.OnEnable();

            // Energy changes also trigger an age refresh, so the displayed months keep up with
            // whatever advances age progress.
            _userWalletService.OnEnergyValueChanged += RefreshAgeLabel;
            _userPersonalityService.OnAgeChanged += RefreshAgeLabel;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            _userWalletService.OnEnergyValueChanged -= RefreshAgeLabel;
            _userPersonalityService.OnAgeChanged -= RefreshAgeLabel;
        }

        protected override void Awake()
        {
            base.Awake();

            // Without a created person the name label keeps its prefab text.
            if (_userPersonalityService.IsUserPersonCreated)
            {
                _nameLabel.text = _userPersonalityService.UserPerson.Name;
            }

            RefreshAgeLabel();
        }

        #endregion

        #region UserAgeView

        private void RefreshAgeLabel()
        {
            // The localized "Gameplay.UserAge" template gets years as {0} and months as {1}.
            // Months are floor(progress × 12), so progress 0.49 gives floor(5.88) = 5 and 0.999
            // gives 11, keeping months in 0–11 while progress is below 1.
            SetLabel(string.Format(_localizationController.GetText("Gameplay.UserAge"), _userPersonalityService.Age.ToString(), Mathf.FloorToInt(_userPersonalityService.ProgressToNewAge * 12)));
        }

        #endregion
    }
}
