/*
 * A button that belongs to a RadioGroup. Clicking asks the group to select it, and the group calls
 * Activate or Deactivate, which swap visibility between the two optional state objects.
 */
using UnityEngine;

public class RadioButton : AbstractButton {
    [SerializeField]
    private GameObject _deactivated;
    [SerializeField]
    private GameObject _activated;

    private RadioGroup _radioGroup;

    public void RegisterGroup(RadioGroup radioGroup) { 
        _radioGroup = radioGroup;
    }

    public virtual void Activate() {
        if(_deactivated != null) {
            _deactivated.SetActive(false);
        }
        if (_activated != null) {
            _activated.SetActive(true);
        }
    }

    public virtual void Deactivate() {
        if (_deactivated != null) {
            _deactivated.SetActive(true);
        }
        if (_activated != null) {
            _activated.SetActive(false);
        }
    }

    protected override void ButtonAction() {
        // Buttons are registered in the group's Awake; a button clicked without a group logs an
        // error and does nothing else.
        if(_radioGroup == null) {
            Debug.LogErrorFormat("Radio button {0} group is null", name);
            return;
        }
        _radioGroup.PickRadioButton(this);
    }
}
