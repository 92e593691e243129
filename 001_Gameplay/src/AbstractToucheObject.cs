/*
 * Base of every touchable object: wraps the object's tk2dUIItem and turns its down, click and
 * release into Presed, Action and Released. Subscribes while enabled; _isPressed holds between
 * down and release.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider), typeof(tk2dUIItem))]
public abstract class AbstractToucheObject : MonoBehaviour
{
    protected tk2dUIItem _uiItem;
    protected bool _isPressed;

    private Collider _collider;

    public Collider Collider
    {
        get { return _collider; }
    }

    protected abstract void Presed();

    protected abstract void Action();

    protected abstract void Released();

    protected virtual void Awake()
    {
        _uiItem = GetComponent<tk2dUIItem>();
        _collider = GetComponent<Collider>();
    }

    protected virtual void OnEnable()
    {
        _uiItem.OnDown += DownHandler;
        _uiItem.OnClick += ClickHandler;
        _uiItem.OnRelease += ReleaseHandler;
    }

    protected virtual void OnDisable()
    {
        _uiItem.OnDown -= DownHandler;
        _uiItem.OnClick -= ClickHandler;
        _uiItem.OnRelease -= ReleaseHandler;
        _isPressed = false;
    }

    private void DownHandler()
    {
        _isPressed = true;
        Presed();
    }

    private void ClickHandler()
    {
        Action();
    }

    private void ReleaseHandler()
    {
        _isPressed = false;
        Released();
    }
}
