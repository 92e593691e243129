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

    #endregion

    #region Methods Implementation

    protected override void ButtonAction()
    {
        _internetConnection.CheckConnection(InternetSuccesses, null, LostInternetMessage.transition);
    }

    protected void InternetSuccesses()
    {
        _debugService.Log("Переход по ссылке на издателя", Color.green);
        Application.OpenURL(ServicesIds.PublucherURL);
    }

    #endregion
}
