/*
 * Support button that checks the internet connection first and, on success, opens a mail template
 * with a fixed support address plus the subject and body from FeedbackController. No failure
 * callback is given, and LostInternetMessage.transition is passed as the message mode. Subclasses
 * reuse InternetSuccesses.
 */
using Feedback;
using Localization;
using UnityEngine;
using Zenject;

public class BaseFeedbackButon : AbstractButton
{
    [Inject] private readonly FeedbackController _feedbackController;
    [Inject] private readonly IInternetConnection _internetConnection;
    [Inject] private readonly IParentalControl _parentalControl;
    [Inject] private readonly PopupManager _popupManager;

    protected override void ButtonAction() => _parentalControl.ControlTransition(Open, () => _popupManager.ShowPopup(PopupId.ParentalControl));

    private void Open()
    {
        _internetConnection.CheckConnection(InternetSuccesses, null, LostInternetMessage.transition);
    }

    protected void InternetSuccesses()
    {
        Transition();
    }

    protected void Transition()
    {
        _feedbackController.OpenMailTemplate(
            "support@weltano.com",
            _feedbackController.GetFeedbackSubject(),
            _feedbackController.GetFeedbackBody());
    }
}
