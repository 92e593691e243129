/*
 * The text keyboard: StartInput opens it for one field (Listener), EnterText is what the player
 * types and goes to that field, StopInput closes it.
 */
using System;

public class TextInput : ITextInput
{
    public event Action<AbstactTextInputListener> OnActivate = listener => { };
    public event Action<AbstactTextInputListener> OnDeactivate = listener => { };
    public event Action<string> OnInput = text => { };

    public AbstactTextInputListener Listener { get; private set; }

    public string Text { get; private set; } = string.Empty;

    public void StartInput(AbstactTextInputListener listener, string text)
    {
        Listener = listener;
        Text = text ?? string.Empty;
        OnActivate(listener);
    }

    public void StopInput()
    {
        if (Listener == null)
        {
            return;
        }

        var listener = Listener;
        Listener = null;
        OnDeactivate(listener);
    }

    public void SetText(string text)
    {
        Text = text ?? string.Empty;
    }

    public void EnterText(string text)
    {
        if (Listener == null)
        {
            return;
        }

        Text = text ?? string.Empty;
        OnInput(Text);
    }
}
