/*
 * Button that leads to the publisher's page. The click goes through parental control:
 * ControlTransition gets Open and a second action that shows the ParentalControl popup. Open then
 * checks the internet connection. Only on success does it log and open the publisher URL.
 */
#region

using UnityEngine;
using Zenject;

#endregion

public class PublisherButton
    : AbstractButton
{
    #region Injects

    [Inject]
    private readonly IDebugService _debugService;

    [Inject]
    private readonly IInternetConnection _internetConnection;
    [Inject] private readonly IParentalControl _parentalControl;
    [Inject] private readonly PopupManager _popupManager;

    #endregion

    #region Methods Implementation

    protected override void ButtonAction() => _parentalControl.ControlTransition(Open, () => _popupManager.ShowPopup(PopupId.ParentalControl));

    private void Open()
    {
        // No failure callback is passed. LostInternetMessage.transition is passed as the third
        // argument.
        _internetConnection.CheckConnection(InternetSuccesses, null, LostInternetMessage.transition);
    }

    protected void InternetSuccesses()
    {
        _debugService.Log("Переход по ссылке на издателя", Color.green);
        Application.OpenURL(ServicesIds.PublucherURL);
    }

    #endregion
}
