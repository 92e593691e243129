/*
 * An integer picker with down and up buttons whose default, range, availability and repeat rate
 * come from subclasses. A click steps the value by one. Holding a button makes Update repeat
 * steps, at intervals read from a curve of how long the button has been held, capped at 3 seconds.
 * Every write goes through Value, which clamps to the range and refreshes the label. The pressed
 * flags and timers are shared by the press, release and click handlers and by Update.
 */
using tk2dRuntime.TileMap;
using TMPro;
using UnityEngine;

public abstract class AbstractIntArrowPicker : MonoBehaviour {

    [SerializeField]
    protected string _formatString = "{0}";

    [SerializeField]
    protected TextMeshPro _valueLabel;

    [SerializeField]
    private tk2dUIItem _valueDownUiItem;
    [SerializeField]
    private tk2dUIItem _valueUpUiItem;

    protected abstract int _defaultValue { get; }
    protected abstract int _minValue { get;  }
    protected abstract int _maxValue { get; }
    protected abstract bool _isAvailable { get; }

    /// <summary>
    /// Maps seconds held to the interval between repeated steps; its value at zero also gates the
    /// single click step.
    /// </summary>
    protected abstract EquationOfLine _tickUpdateRate { get; }

    protected int _value;
    protected bool _valueUpPressed;
    protected bool _valueDownPressed;

    /// <summary>
    /// Seconds the current hold has lasted, clamped to 0..3; _tickTimer holds accumulated time not
    /// yet spent on steps.
    /// </summary>
    private float _onDownTimer;
    private float _tickTimer;

    public int Value {
        get {
            return _value;
        }
        protected set {
            // Clamping means Value++ at the maximum leaves the value at the maximum; with a format
            // of "{0}%" and a value of 5 the label reads "5%".
            _value = Mathf.Clamp(value, _minValue, _maxValue);
            _valueLabel.text = string.Format(_formatString, _value.ToString());
        }
    }

	protected virtual void OnEnable() {
        _valueDownUiItem.OnDown += ValueDownOnDown;
        _valueDownUiItem.OnClick += ValueDonwOnClick;
        _valueDownUiItem.OnRelease += ValueDownOnRelease;

        _valueUpUiItem.OnDown += ValueUpOnDown;
        _valueUpUiItem.OnClick += ValueUpOnClick;
        _valueUpUiItem.OnRelease += ValueUpOnRelease;
    }

    protected virtual void OnDisable() {
        _valueDownUiItem.OnDown -= ValueDownOnDown;
        _valueDownUiItem.OnClick -= ValueDonwOnClick;
        _valueDownUiItem.OnRelease -= ValueDownOnRelease;

        _valueUpUiItem.OnDown -= ValueUpOnDown;
        _valueUpUiItem.OnClick -= ValueUpOnClick;
        _valueUpUiItem.OnRelease -= ValueUpOnRelease;
    }

    protected virtual void Awake() {
        Reset();
    }

    public void Reset() {
        Value = _defaultValue;
    }

    protected virtual void ValueUpOnDown() {
        if (!_isAvailable) {
            return;
        }
        ResetTimer();
        _valueUpPressed = true;
    }

    protected virtual void ValueUpOnClick() {
        // Skips the single step when the leftover tick time has reached the curve's value at zero
        // hold time.
        if (!_isAvailable || _tickTimer >= _tickUpdateRate.GetY(0)) {
            return;
        }
        Value ++;
    }

    protected virtual void ValueUpOnRelease() {
        if (!_isAvailable) {
            return;
        }
        _valueUpPressed = false;
    }

    protected virtual void ValueDownOnDown() {
        if (!_isAvailable) {
            return;
        }
        ResetTimer();
        _valueDownPressed = true;
    }

    protected virtual void ValueDonwOnClick() {
        if (!_isAvailable || _tickTimer >= _tickUpdateRate.GetY(0)) {
            return;
        }
        Value --;
    }

    protected virtual void ValueDownOnRelease() {
        if (!_isAvailable) {
            return;
        }
        _valueDownPressed = false;
    }

    protected void ResetTimer() {
        // Restarts the hold clock only when no button is already held, so pressing the second
        // button keeps the first button's elapsed time.
        if (_valueUpPressed || _valueDownPressed) {
            return;
        }
        _onDownTimer = 0;
    }

    void Update() {
        // Nothing repeats while the picker is unavailable, while neither button is held, or while
        // both are held at once.
        if (!_isAvailable || !(_valueUpPressed || _valueDownPressed) || _valueUpPressed && _valueDownPressed) {
            return;
        }

        _onDownTimer = Mathf.Clamp(_onDownTimer + Time.deltaTime, 0, 3f);


        _tickTimer += Time.deltaTime;

        // For example, if the curve gives 0.1 and 0.25 s has accumulated, the loop steps twice and
        // leaves 0.05 for the next frame.
        var step = _tickUpdateRate.GetY(_onDownTimer);
        while (_tickTimer > step) {
            _tickTimer -= step;
            Value += _valueUpPressed ? 1 : -1;
        }
    }
}
