/*
 * Asks for confirmation before quitting, through a system dialog with a localized title, body and
 * yes/no buttons. _isShowed blocks a second dialog while one is open; only the No button clears
 * it, while Yes quits the app.
 */
using System.Collections.Generic;
using Localization;
using UnityEngine;
using Zenject;

public class CloseAppButton : AbstractButton
{
    [Inject] private readonly ILocalizationController _localizationController;
    [Inject] private readonly ISystemDialogService _systemDialogService;

    private bool _isShowed;

    /// <summary>
    /// Builds a new dialog on every read, so the texts follow the current language; the callback
    /// passed after the buttons is also CloseApp.
    /// </summary>
    private MobileSystemDialog CloseAppDialog
    {
        get
        {
            return new MobileSystemDialog(
                _localizationController.GetText("Common.Allert.Attention"),
                _localizationController.GetText("Common.Allert.CloseApp.Body"),
                new List<MobileSystemDialogButton>
                {
                    new MobileSystemDialogButton(_localizationController.GetText("Common.Allert.CloseApp.Yes"),
                        CloseApp),
                    new MobileSystemDialogButton(_localizationController.GetText("Common.Allert.CloseApp.No"),
                        ClosePopup)
                }, CloseApp);
        }
    }

    protected override void ButtonAction()
    {
        if (_isShowed)
        {
            return;
        }

        _isShowed = true;
        _systemDialogService.Show(CloseAppDialog);
    }

    private void CloseApp()
    {
        Application.Quit();
    }

    private void ClosePopup()
    {
        _isShowed = false;
    }
}
