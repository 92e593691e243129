/*
 * Career page of the start game popup: picking a radio option passes the career to the tutorial
 * controller and reveals the continue button. The complete button marks the page done and tells
 * the popup.
 */
using DG.Tweening;
using Gameplay;
using GameSettings;
using Localization;
using Tutorial;
using UnityEngine;
using Zenject;

namespace Popups
{
    public class StartGamePopupPickCareerPage : BaseStartGamePopupPage
    {
        [Inject]
        private readonly TutorialController _tutorialController;

        [SerializeField]
        private RadioGroup _careerRadioGroup;

        private void OnEnable()
        {
            // Subscribed only while enabled and removed in OnDisable, so re-enabling never adds a
            // second handler.
            _careerRadioGroup.OnValueChanged += CareerValueChangedHandler;
        }

        private void OnDisable()
        {
            _careerRadioGroup.OnValueChanged -= CareerValueChangedHandler;
        }

        private void CareerValueChangedHandler()
        {
            // A scale x of 0 means the button is still hidden, so only the first pick runs the 0.4
            // s OutBack tween to 1.2 scale.
            if (_continueGameObject.transform.localScale.x == 0)
            {
                _continueGameObject.transform.DOScale(Vector3.one * 1.2f, .4f).SetEase(Ease.OutBack);
            }

            // Radio index 0, 1 and 2 maps to Politics, ShowBusiness and StartUp; any other value
            // picks nothing.
            switch (_careerRadioGroup.Value)
            {
                case 0:
                    _tutorialController.PickCareer(UserActivityType.Politics);
                    break;
                case 1:
                    _tutorialController.PickCareer(UserActivityType.ShowBusiness);
                    break;
                case 2:
                    _tutorialController.PickCareer(UserActivityType.StartUp);
                    break;
            }
        }

        public override void Click()
        {
            // Acts only while a text tween is held; the tap then ends the typing.
            if (_textShowTween == null) return;

            EndTextTyping();
        }

        public void CompleteButtonClick()
        {
            _completed = true;
            _startGamePopup.CompletePage();
        }
    }
}
