/*
 * System dialogs without a native dialog: the dialog being shown waits in Pending until the player
 * answers it by a button's text (Answer) or dismisses it (Cancel); a new dialog replaces it.
 */
using System;

public class SystemDialogService : ISystemDialogService
{
    public MobileSystemDialog Pending { get; private set; }

    public void Show(MobileSystemDialog dialog)
    {
        Pending = dialog;
    }

    public bool Answer(string buttonText)
    {
        var button = Pending?.Buttons.Find(a => string.Equals(a.Text, buttonText, StringComparison.OrdinalIgnoreCase));
        if (button == null)
        {
            return false;
        }

        Pending = null;
        button.Callback?.Invoke();
        return true;
    }

    public void Cancel()
    {
        var dialog = Pending;
        Pending = null;
        dialog?.CancelCallback?.Invoke();
    }
}
