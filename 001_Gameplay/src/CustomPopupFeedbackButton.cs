/*
 * Feedback button that, when the connection check fails, shows a popup chosen in the inspector
 * instead of a built-in message, passing LostInternetMessage.none.
 */
using UnityEngine;
using Zenject;

public class CustomPopupFeedbackButton : BaseFeedbackButon
{
    [Inject] private readonly PopupManager _popupManager;
    [Inject] private readonly IInternetConnection _internetConnection;

    [SerializeField] private PopupId _customLostInternetPopupId;

    protected override void ButtonAction()
    {
        _internetConnection.CheckConnection(InternetSuccesses,
            () => _popupManager.ShowPopup(_customLostInternetPopupId), LostInternetMessage.none);
    }
}
