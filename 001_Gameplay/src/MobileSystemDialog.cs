/*
 * Data of a native system dialog: title, message, buttons in order, and the callback run when the
 * dialog is dismissed without a button (may be null). ISystemDialogService shows it.
 */
using System;
using System.Collections.Generic;

public class MobileSystemDialog
{
    public string Title { get; private set; }
    public string Message { get; private set; }
    public List<MobileSystemDialogButton> Buttons { get; private set; }
    public Action CancelCallback { get; private set; }

    public MobileSystemDialog(string title, string message, List<MobileSystemDialogButton> buttons, Action cancelCallback = null)
    {
        Title = title;
        Message = message;
        Buttons = buttons ?? new List<MobileSystemDialogButton>();
        CancelCallback = cancelCallback;
    }
}
