/*
 * On press, checks internet access through the injected connection service. On success it logs and
 * opens ServicesIds.PublucherURL, but only on iPhone or Android players, so on other platforms
 * only the log line appears.
 */
using UnityEngine;
using Zenject;

public class AnotherAppsButton : AbstractButton
{
    [Inject] private readonly IDebugService _debugService;
    [Inject] private readonly IInternetConnection _internetConnection;

    protected override void ButtonAction()
    {
        _internetConnection.CheckConnection(InternetSuccesses,
                                            null, 
                                            LostInternetMessage.transition);
    }

    protected void InternetSuccesses()
    {
        Transition();
    }

    private void Transition()
    {
        _debugService.Log("Open other apps url", Color.green);

        if (Application.platform == RuntimePlatform.IPhonePlayer
            || Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(ServicesIds.PublucherURL);
        }
    }
}
