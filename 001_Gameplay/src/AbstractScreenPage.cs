/*
 * Base class for a screen page. It shows and hides its own GameObject, plus two serialized object
 * lists that switch in opposite directions, and it drives an optional tk2d scrollable area. Show
 * runs the OnShow hook before anything is activated, and Hide deactivates everything before it
 * runs OnHide. Scroll positions are normalized 0..1 values: they are set directly, taken from a
 * child transform's depth, or tweened with DOTween through the clamping setter.
 */
using System.Collections.Generic;
using DG.Tweening;
using GameSettings;
using Tutorial;
using UnityEngine;
using UserData;
using Zenject;

public abstract class AbstractScreenPage : MonoBehaviour
{
    [Inject] protected readonly DiContainer _diContainer;
    [Inject] protected readonly Settings _settings;
    [Inject] private readonly TutorialController _tutorialController;
    [Inject (Id = "BottomPanelViewAnchor")] protected readonly Transform _bottomPanelViewAnchor;
    [SerializeField] protected tk2dUIScrollableArea _scrollableArea;
    public abstract int PageId { get; }
    public abstract void Init ();
    [SerializeField] private List<GameObject> _activeStateObjects = new List<GameObject> ();
    [SerializeField] private List<GameObject> _deactiveStateObjects = new List<GameObject> ();

    protected virtual void Awake () { }

    public void Show (params object[] args)
    {
        OnShow (args);
        gameObject.SetActive (true);
        _activeStateObjects.ForEach (a => a.SetActive (true));
        _deactiveStateObjects.ForEach (a => a.SetActive (false));

        if (_scrollableArea != null)
        {
            // The scroll area is checked again on every Show, so scrolling stays off until the
            // tutorial is completed.
            _scrollableArea.enabled = _tutorialController.IsTutorialCompleted;
        }
    }

    public void Hide ()
    {
        gameObject.SetActive (false);
        _activeStateObjects.ForEach (a => a.SetActive (false));
        _deactiveStateObjects.ForEach (a => a.SetActive (true));
        OnHide ();
    }

    protected virtual void OnShow (params object[] args)
    {
        // By default every Show resets the scroll to the top (0). Overrides that call base first
        // can then scroll elsewhere.
        SetScrollableAreaPos (0);
    }

    protected virtual void OnHide () { }

    protected void SetScrollableAreaPos (float pos)
    {
        if (_scrollableArea == null)
        {
            return;
        }

        // Clamp01 keeps tweened or computed values such as 1.18 inside the valid range.
        _scrollableArea.Value = Mathf.Clamp01 (pos);
        // The visible length is recomputed on every call from the vertical distance between the
        // scroll area and the injected bottom panel anchor. This overload is also the tween's
        // setter, so the length is refreshed on each tween step.
        _scrollableArea.VisibleAreaLength = Mathf.Abs (_scrollableArea.transform.position.y - _bottomPanelViewAnchor.transform.position.y);
    }

    protected void SetScrollableAreaPos (Transform tr)
    {
        if (_scrollableArea == null)
        {
            return;
        }

        // The value is assigned without clamping, unlike the float overload.
        _scrollableArea.Value = GetTransformPos (tr);
    }

    public Tween SetScrollableAreaPos (float pos, float time)
    {
        if (_scrollableArea == null)
        {
            return null;
        }

        // The tween reads the current Value and writes through the clamping float overload. The
        // call returns null, not a tween, when there is no scroll area.
        return DOTween.To (() => _scrollableArea.Value, SetScrollableAreaPos, pos, time).SetEase (Ease.Linear);
    }

    protected Tween ScrollTo (Transform tr, float time)
    {
        return (SetScrollableAreaPos (GetTransformPos (tr), time));
    }

    private float GetTransformPos (Transform tr)
    {
        // The transform's depth, minus a third of the visible length, is divided by the scrollable
        // range, which places the target about a third of the way down the view. Example: y =
        // -5.92, visible 6, content 11.84 gives (5.92 - 2) / 5.84 ≈ 0.67. A null transform counts
        // as depth 0.
        return (Mathf.Abs (tr != null ? tr.localPosition.y : 0) - _scrollableArea.VisibleAreaLength / 3.0f) / (_scrollableArea.ContentLength - _scrollableArea.VisibleAreaLength);
    }

    private float GetPos ()
    {
        return _scrollableArea.Value;
    }
}
