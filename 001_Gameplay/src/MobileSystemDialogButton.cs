/*
 * One button of a MobileSystemDialog: its label and the callback run when it is pressed (may be null).
 */
using System;

public class MobileSystemDialogButton
{
    public string Text { get; private set; }
    public Action Callback { get; private set; }

    public MobileSystemDialogButton(string text, Action callback = null)
    {
        Text = text;
        Callback = callback;
    }
}
