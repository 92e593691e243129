/*
 * Runs the start-up screen. On Start it may connect the store, then either asks for ad consent or
 * goes on to the start popups. Popup closes are routed through PopupCloseHandler: closing the
 * consent popup re-enters ShowStartPopups, closing character creation opens the start-game popup,
 * and closing that loads gameplay. Players who already have a character instead get the push
 * request and a timed logo animation that ends in the same gameplay load.
 */
using DG.Tweening;
using InAppPurchasing;
using PushNotifications;
using System.Collections;
using UnityEngine;
using Zenject;
using UserData;
using UserData.Saves;
using Advertisment;
using Tutorial;

namespace Store
{
    public class LogoAutoLoader : MonoBehaviour
    {
        [Inject] readonly PushController _pushController;
        [Inject] readonly InAppController _inAppController;
        [Inject] readonly User _user;
        [Inject] readonly LevelChanger _levelChanger;
        [Inject] readonly PopupManager _popupManager;
        [Inject] readonly UserPersonalityService _userPersonalityService;
        [Inject] readonly IAskForConsent _askForConsent;
        [Inject] readonly TutorialController _tutorialController;
        [SerializeField] private Transform _title;
        [SerializeField] private Transform _bgRomb;
        [SerializeField] private Transform _bgRays;

        private void OnEnable()
        {
            _popupManager.OnPopupClose += PopupCloseHandler;
        }

        private void OnDisable()
        {
            _popupManager.OnPopupClose -= PopupCloseHandler;
        }

        private void Start()
        {
            // The store connection is made only once the tutorial is done, and it happens before
            // and regardless of the consent check.
            if(_tutorialController.IsTutorialCompleted)
            {
                _inAppController.Store.Connection();
            }

            if (_askForConsent.IsAskingNeeded() && !_askForConsent.ConsentExists)
            {
                // Returning here defers everything else; the consent popup's close event later
                // calls ShowStartPopups through PopupCloseHandler.
                _askForConsent.Ask();
                return;
            }
            ShowStartPopups();
        }

        private void ShowStartPopups()
        {
            if (!_userPersonalityService.IsUserPersonCreated)
            {

                // The popup gets a blank person and a callback that stores the finished person.
                // This branch skips the push request and the logo animation, so the scene load
                // waits for the start-game popup to close.
                _popupManager.ShowPopup(PopupId.CreateCharacter, null, new Person(string.Empty, Sex.Unknown, null), new System.Action<Person>(CompleteCharacterCreation));
                return;
            }

            if (!_pushController.IsAvailable)
            {
                _pushController.PushRequestConfirm();
            }

            StartCoroutine(LogoAnim());
        }

        private IEnumerator LogoAnim()
        {
            // Gameplay loads 3 s after the coroutine starts (0.5 s here plus 2.5 s below),
            // whatever the tween lengths.
            yield return new WaitForSeconds(0.5f);
            _title.DOLocalMoveY(0f, 0.5f).SetEase(Ease.OutBack);
            _bgRomb.DOScale(Vector3.one, 0.35f).SetDelay(0.15f).SetEase(Ease.OutBack);
            _bgRays.DOScale(Vector3.one, 0.5f).SetDelay(0.2f);
            // Because the tween is speed-based, 80 is degrees per second, so each -360° turn takes
            // 4.5 s; the loop repeats forever, adding rotation each time.
            _bgRays.DOLocalRotate(Vector3.forward * -360f, 80f, RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear).SetSpeedBased(true);
            yield return new WaitForSeconds(2.5f);
            LoadScene();
        }

        private void CompleteCharacterCreation(Person person)
        {
            _userPersonalityService.SetUserPersonality(person);
        }

        void PopupCloseHandler(PopupId popupId)
        {
            switch (popupId)
            {
                case PopupId.AppodealAskForConsent:
                    ShowStartPopups();
                    break;

                case PopupId.CreateCharacter:
                    _popupManager.ShowPopup(PopupId.StartGame);
                    break;

                case PopupId.StartGame:
                    // Unsubscribing before the load stops any later popup close from reaching this
                    // handler.
                    _popupManager.OnPopupClose -= PopupCloseHandler;
                    LoadScene();
                    break;
            }
        }

        private void LoadScene()
        {
            _levelChanger.StartLoadLevel(LevelId.Gameplay, true);
        }
    }
}
