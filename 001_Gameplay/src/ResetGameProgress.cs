/*
 * Button that asks for confirmation in a system dialog before wiping progress. Confirming resets
 * user data, sets the tutorial step to 1 and loads the Logo level.
 */
using Localization;
using System.Collections.Generic;
using UserData;
using Zenject;

public class ResetGameProgress : AbstractButton
{
    [Inject] private readonly User _user;
    [Inject] private readonly LevelChanger _levelChanger;
    [Inject] private readonly ILocalizationController _localizationController;
    [Inject] private readonly ISystemDialogService _systemDialogService;
    [Inject] private readonly Tutorial.TutorialController _tutorialController;

    protected override void ButtonAction()
    {
        var dialog = new MobileSystemDialog(_localizationController.GetText("Common.Allert.Attention"),
            _localizationController.GetText("Popup.Settings.ResetGameProgress.Confirm"),
            new List<MobileSystemDialogButton>()
            {
                new MobileSystemDialogButton(_localizationController.GetText("Common.Ok"), () => ResetConfirm()),
                new MobileSystemDialogButton(_localizationController.GetText("Common.Allert.CloseApp.No"), null)
            });

        _systemDialogService.Show(dialog);
    }

    private void ResetConfirm()
    {
        // User data and the tutorial step are reset before the Logo level load begins.
        _user.Reset();
        _tutorialController.CurrentTutorialStep = 1;
        _levelChanger.StartLoadLevel(LevelId.Logo, true);
    }
}
