/*
 * Text entry started for an AbstactTextInputListener with initial text, with events for
 * activation, deactivation and each input.
 */
using System;

public interface ITextInput
{
    event Action<AbstactTextInputListener> OnActivate;
    event Action<AbstactTextInputListener> OnDeactivate;
    event Action<string> OnInput;

    void StartInput(AbstactTextInputListener listener, string text);

    void StopInput();

    void SetText(string text);
}
