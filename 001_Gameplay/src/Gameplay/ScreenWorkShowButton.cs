/*
 * Opens the work screen on the page named after the best work's activity type. It falls back to
 * the fast-work page when no best work is available or the type name matches no ScreenWorkPageId.
 */
using System;
using UserData;
using Zenject;

namespace Gameplay
{
    public class ScreenWorkShowButton : AbstractScreenShowButton
    {
        public override ScreenId ScreenId => ScreenId.work;

        [Inject] private readonly UserWorkService _userWorkService;

        protected override void ButtonAction()
        {
            if (_userWorkService.BestWorkAvailable() && Enum.TryParse(_userWorkService.GetBestWork().UserActivityType.ToString(), out ScreenWorkPageId pageId))
                ShowScreenWithPage((int) pageId);
            else
                ShowScreenWithPage((int)ScreenWorkPageId.fastWork);
        }
    }
}
