/*
 * Button for one job. Init fills localized description, required level and salary texts and an
 * activity icon. Refresh maps the work service's view of this job to one of three button looks:
 * locked, available or employed. Pressing the button asks the work service to set this job; the
 * owning page listens for the resulting change and refreshes all panels.
 */
using GameSettings;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;
using Localization;

namespace Gameplay
{
    public class WorkPagePanel : AbstractButton
    {
        /// <summary>
        /// The description key is the work id behind "Work.", for example "Work.{id}".
        /// </summary>
        private const string WorkDescriptionFormat = "Work.{0}";
        [Inject] private readonly UserActivitiesService _userActivitiesService;
        [Inject] private readonly UserWorkService _userWorkService;
        [Inject] private readonly ILocalizationController _localizationController;

        [SerializeField] private TextMeshPro _descLabel;
        [SerializeField] private TextMeshPro _requrementLabel;
        [SerializeField] private TextMeshPro _salaryLabel;
        [SerializeField] private TextMeshPro _buttonLabel;
        [SerializeField] private tk2dBaseSprite _buttonGetJobSprite;
        [SerializeField] private tk2dBaseSprite _workIconSprite;
        public WorkSettings WorkSettings { get; private set; }
        /// <summary>
        /// Exposes the base class's tk2d UI item.
        /// </summary>
        public tk2dUIItem UiItem => _uiItem;

        public void Init (WorkSettings workSettings)
        {
            WorkSettings = workSettings;
            _descLabel.text = _localizationController.GetText (string.Format (WorkDescriptionFormat, WorkSettings.Id));
            // The level and salary are passed to the localized format strings as their first
            // argument.
            _requrementLabel.text = string.Format (_localizationController.GetText ("Job.Requireslevel"), WorkSettings.UnlockLevel.ToString ());
            _salaryLabel.text = string.Format (_localizationController.GetText ("Job.Salary"), WorkSettings.Salary.ToString ());
            RefreshIcon ();
            Refresh ();
        }

        private void RefreshIcon ()
        {
            // Works without a real activity type hide the icon instead of looking up a sprite.
            if (WorkSettings.UserActivityType == UserActivityType.Invalid)
            {
                _workIconSprite.gameObject.SetActive (false);
                return;
            }

            // The sprite name is "iconJobSmall" followed by the activity type's enum name.
            _workIconSprite.SetSprite ($"iconJobSmall{WorkSettings.UserActivityType.ToString ()}");
        }

        public void Refresh ()
        {
            switch (GetState ())
            {
                // Locked jobs show a grey button with the collider off.
                case State.unavailable:
                    _buttonGetJobSprite.SetSprite ("buttonGray");
                    _buttonLabel.text = _localizationController.GetText ("Job.GetAJob");
                    Collider.enabled = false;
                    break;
                // Only this state enables the collider and the blue button.
                case State.available:
                    _buttonGetJobSprite.SetSprite ("buttonBlue");
                    _buttonLabel.text = _localizationController.GetText ("Job.GetAJob");
                    Collider.enabled = true;
                    break;
                // The current job shows the employed text on a green button with the collider off.
                case State.choosed:
                    _buttonLabel.text = _localizationController.GetText ("Job.Employed");
                    _buttonGetJobSprite.SetSprite ("buttonGreen");
                    Collider.enabled = false;
                    break;
            }
        }

        private State GetState ()
        {
            // Locked takes precedence: a job that is not opened is unavailable even if its id
            // matches the user's job.
            if (!_userWorkService.IsWorkOpened (WorkSettings))
            {
                return State.unavailable;
            }

            // Static string.Equals tolerates a null UserWorkId, so a user with no job sees every
            // opened work as available.
            return string.Equals (_userWorkService.UserWorkId, WorkSettings.Id) ? State.choosed : State.available;
        }

        protected override void ButtonAction ()
        {
            // The page refreshes panels through the service's OnChangeWork event, not from here.
            _userWorkService.SetWork (WorkSettings);
        }

        private enum State
        {
            unavailable,
            available,
            choosed
        }
    }
}
