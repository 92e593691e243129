/*
 * Turns a clickable object into a text field that shares one injected text input service with
 * other fields. Clicking calls Activate, which subscribes to the service's input events, raises
 * OnFocusEnable and starts input with the current text. Each incoming string goes through the Text
 * setter. The setter ignores unchanged values, shows the placeholder object only for empty text,
 * passes the text to the subclass's SetText and raises OnTextChanged. A field loses focus when the
 * service reports another field activating, when the service deactivates this field, or when the
 * field is disabled.
 */
using System;
using UnityEngine;
using Zenject;

public abstract class AbstactTextInputListener : AbstractButton {
    public event Action<string> OnTextChanged = text => { };

    [Inject]
    protected readonly ITextInput _textInput;

    [SerializeField]
    protected GameObject _emptyDisplayText;

    public event Action OnFocusEnable = () => { };
    public event Action OnFocusDisable = () => { };

    /// <summary>
    /// Guards Activate and Deactivate so the input handler is added and removed exactly once and
    /// the focus events don't fire twice.
    /// </summary>
    private bool _activated;

    protected string _text;

    public string Text {
        get {
            return _text;
        }
        set {
            if (string.Equals(_text, value)) {
                return;
            }
            _text = value;

            if (_emptyDisplayText != null) {
                _emptyDisplayText.SetActive(string.IsNullOrEmpty(value));
            }

            SetText(value);
            OnTextChanged(value);
        }
    }

    protected override void OnEnable() {
        base.OnEnable();

        _textInput.OnActivate += ActivateHandler;
        _textInput.OnDeactivate += DeactivateHandler;
    }

    protected override void OnDisable() {
        base.OnDisable();

        _textInput.OnActivate -= ActivateHandler;
        _textInput.OnDeactivate -= DeactivateHandler;

        // Drops focus here because the service events that would otherwise deactivate this field
        // have just been unsubscribed.
        Deactivate();
    }

    private void ActivateHandler(AbstactTextInputListener textInputListener) {
        if (textInputListener != this) {
            Deactivate();
        }
    }

    private void DeactivateHandler(AbstactTextInputListener textInputListener) {
        if (textInputListener == this) {
            Deactivate();
        }
    }

    private void InputHandler(string text) {
        Text = text;
    }

    public void Activate() {
        if (_activated) {
            return;
        }
        _activated = true;
        _textInput.OnInput += InputHandler;

        OnFocusEnable();

        _textInput.StartInput(this, Text);
    }

    public void Deactivate() {
        if (!_activated) {
            return;
        }
        _activated = false;
        _textInput.OnInput -= InputHandler;

        OnFocusDisable();
    }

    protected abstract void SetText(string text);

    protected override void ButtonAction() {
        Activate();
    }
}
