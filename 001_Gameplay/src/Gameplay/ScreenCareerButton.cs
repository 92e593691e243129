/*
 * Opens the activities screen on the page for one career. During the tutorial it opens the picked
 * career's page. After the tutorial it opens the page of the career with the highest level.
 */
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
            // During the tutorial the page is found by name. The picked career's name must match a
            // ScreenActivitiesPageId name, or Enum.Parse throws.
            if (!_tutorialController.IsTutorialCompleted)
            {
                ShowScreenWithPage((int) Enum.Parse(typeof(ScreenActivitiesPageId), _tutorialController.PickedCareer.ToString()));
                return;
            }
            
            var politicsLevel = _activitiesService.GetActivityLevel(UserActivityType.Politics);
            var showBusinessLevel = _activitiesService.GetActivityLevel(UserActivityType.ShowBusiness);
            var startUpLevel = _activitiesService.GetActivityLevel(UserActivityType.StartUp);

            // The highest level wins, and ties go to Politics, then ShowBusiness. Example: levels
            // 2, 2, 1 open Politics, while 2, 2, 3 open StartUp.
            if (politicsLevel >= showBusinessLevel && politicsLevel >= startUpLevel)
            {
                ShowScreenWithPage((int)ScreenActivitiesPageId.Politics);
                return;
            }
            
            if (showBusinessLevel >= politicsLevel && showBusinessLevel >= startUpLevel)
            {
                ShowScreenWithPage((int)ScreenActivitiesPageId.ShowBusiness);
                return;
            }

            ShowScreenWithPage((int)ScreenActivitiesPageId.StartUp);
        }
    }
}
