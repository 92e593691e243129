/*
 * Rate button that goes through parental control before asking for a review, and shows the native
 * review only after a connection check and only when it is available.
 */
using UnityEngine;
using Zenject;
using UserData;

public class RateButton : AbstractButton
{
    [Inject]
    private readonly IOSNativeReview _iosNativeReview = null;

    [Inject]
    private readonly IInternetConnection _internetConnection = null;
    [Inject] private readonly IParentalControl _parentalControl;
    [Inject] private readonly PopupManager _popupManager;

    /// <summary>
    /// ControlTransition receives both Open and a callback that shows the ParentalControl popup.
    /// </summary>
    protected override void ButtonAction() => _parentalControl.ControlTransition(Open, () => _popupManager.ShowPopup(PopupId.ParentalControl));

    private void Open()
    {
        // The review request runs as the CheckConnection callback.
        _internetConnection.CheckConnection(() =>
        {
            if (_iosNativeReview.IsAvailable)
            {
                _iosNativeReview.Show();
            }
        });
    }
}
