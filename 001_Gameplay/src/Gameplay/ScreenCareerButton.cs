using System;
using Tutorial;
using UserData;
using Zenject;

namespace Gameplay
{
    public class ScreenCareerButton : AbstractScreenShowButton
    {
        public override ScreenId ScreenId => ScreenId.activities;

        [Inject] private readonly TutorialController _tutorialController;
        [Inject] private readonly UserActivitiesService _activitiesService;

        protected override void ButtonAction()
        {
            if (!_tutorialController.IsTutorialCompleted)
            {
                ShowScreenWithPage((int) Enum.Parse(typeof(ScreenActivitiesPageId), _tutorialController.PickedCareer.ToString()));
                return;
            }
            
            var politicsLevel = _activitiesService.GetActivityLevel(UserActivityType.Politics);
            var showBusinessLevel = _activitiesService.GetActivityLevel(UserActivityType.ShowBusiness);
            var startUpLevel = _activitiesService.GetActivityLevel(UserActivityType.StartUp);

            if (politicsLevel >= showBusinessLevel && politicsLevel >= startUpLevel)
            {
                ShowScreenWithPage(0);
                return;
            }
            
            if (showBusinessLevel >= politicsLevel && showBusinessLevel >= startUpLevel)
            {
                ShowScreenWithPage(1);
                return;
            }

            ShowScreenWithPage(2);
        }
    }
}
