/*
 * A text input listener that shows its text in a TextMeshPro field.
 */
using TMPro;
using UnityEngine;

public class TextMeshProInput : AbstactTextInputListener {
    [SerializeField]
    private TextMeshPro _inputField;

    protected override void SetText(string text) {
        _inputField.text = text;
    }
}
