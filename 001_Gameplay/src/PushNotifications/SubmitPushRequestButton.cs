/*
 * On click, confirms the pending push-notification request through the push controller, then
 * closes the current popup.
 */
using Zenject;

namespace PushNotifications
{
    public class SubmitPushRequestButton : AbstractButton
    {
        [Inject] private readonly PopupManager _popupManager = null;
        [Inject] private readonly PushController _pushController = null;

        protected override void ButtonAction()
        {
            _pushController.PushRequestConfirm();

            _popupManager.ClosePopup(null);
        }
    }
}
