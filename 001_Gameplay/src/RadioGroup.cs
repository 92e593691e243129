/*
 * Keeps at most one of its serialized buttons active and stores that button's index as Value.
 * Awake registers every button with the group and applies the serialized index. Button clicks come
 * back through PickRadioButton, which raises OnValueChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RadioGroup : MonoBehaviour {
    public event Action OnValueChanged = () => { };

    [SerializeField]
    protected List<RadioButton> _radioButtons = new List<RadioButton>();
    [SerializeField]
    private int _value;

    public int Value {
        get { return _value; }
    }

    private RadioButton _activeRadioButton;

    private void Awake() {
        _radioButtons.ForEach(a => a.RegisterGroup(this));
        PickValue(Value);
    }

    public void PickRadioButton(RadioButton radioButton) {
        if (radioButton != null) {
            // A button that isn't in the list is ignored and raises no event; a null button clears
            // the selection and still raises OnValueChanged.
            if (!_radioButtons.Contains(radioButton)) {
                return;
            }
            PickValue(_radioButtons.IndexOf(radioButton));
        } else {
            PickValue(-1);
        }
        OnValueChanged();
    }

    public void PickValue(int value) { 
        if(_activeRadioButton != null) {
            _activeRadioButton.Deactivate();
            _activeRadioButton = null;
        }
        // An out-of-range index such as -1 leaves no button active and _value unchanged, so
        // GetCurrentButton then returns null.
        if (value < 0 || value >= _radioButtons.Count) {
            return;
        }
        _activeRadioButton = _radioButtons[value];
        _activeRadioButton.Activate();
        _value = value;
    }

    public RadioButton GetCurrentButton() {
        return _activeRadioButton;
    }

    public T GetCurrentButton<T>() where T : RadioButton {
        // Returns null when no button is active or when the active button is not a T.
        return _activeRadioButton as T;
    }
}
