/*
 * Newspaper popup. On show, it sets a localized headline from the work service's settings, turns
 * on one randomly chosen body variant and plays the newspaper sound.
 */
using System.Collections.Generic;
using DG.Tweening;
using Localization;
using TMPro;
using UnityEngine;
using Zenject;

namespace Popups
{
    public class NewsPaperPopup: PopupScreenWindow
    {
        /// <summary>
        /// The format is filled with the activity type name and the work's unlock level.
        /// </summary>
        private const string TitleLocalizationFormat = "Popup.NewsPaper.{0}.{1}";

        [Inject]
        private readonly ILocalizationController _localizationController;
        
        [Inject]
        private readonly UserData.UserWorkService _userWorkService;
        
        [Inject]
        private readonly UserData.UserPersonalityService _userPersonalityService;
        
        [Inject]
        private readonly SoundManager _soundManager;

        [SerializeField]
        private TextMeshPro _titleLabel;

        [SerializeField]
        private List<GameObject> _bodyVariants = new List<GameObject>();
        
        protected override void OnShow(System.Action callback)
        {
            base.OnShow(callback);
            
            SetPaperTitle();
            // Only one variant is turned on here; the others keep whatever active state they
            // already had.
            _bodyVariants.GetRandomItem().SetActive(true);
            _soundManager.PlaySfx("s_newspaper", string.Empty);
        }

        private void SetPaperTitle()
        {
            var userWorkSettings = _userWorkService.UserWorkSettings;

            // Without work settings, the title label is left unchanged.
            if (userWorkSettings == null)
                return;

            var titleLocalization = string.Format(TitleLocalizationFormat, userWorkSettings.UserActivityType.ToString(),
                                                                            userWorkSettings.UnlockLevel.ToString());
            // The localized headline takes the player's name as its only argument.
            _titleLabel.text = string.Format(_localizationController.GetText(titleLocalization), 
                                             _userPersonalityService.UserPerson.Name);
        }
    }
}
