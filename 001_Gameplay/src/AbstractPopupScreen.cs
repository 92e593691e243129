/*
 * Base class for popup screens. Show and Hide set the shared state (PopupData, IsShown) and do the
 * common setup, then pass the caller's callback to the subclass's OnShow or OnHide animation.
 * PopupManager takes that callback as the sign that the transition has ended. Show picks the popup
 * camera's scale mode from the device aspect ratio and points every anchor at the popup camera.
 * The close button scales in after a delay.
 */
#region

using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Zenject;

#endregion

public abstract class AbstractPopupScreen
    : MonoBehaviour
{
    #region Inject

    [Inject]
    private readonly PopupManager _popupManager;

    #endregion
    
    #region Serialize Fields

    [SerializeField]
    private PopupScreenSettings _settings;

    [SerializeField]
    private List<tk2dCameraAnchor> _anchors = new List<tk2dCameraAnchor>();

    [SerializeField]
    private Transform _closeButton;

    /// <summary>
    /// Delay in seconds before the close button appears. Zero shows it at once.
    /// </summary>
    [SerializeField]
    [Range(0f,10f)]
    private float _closeButtonShowTime = 3.5f;

    #endregion
    
    public PopupData PopupData { get; private set; }

    public bool IsShown { get; private set; }

    public PopupScreenSettings Settings => _settings;

    #region Methods

    /// <summary>
    /// IsShown is set before the animation starts, so PopupManager sees the popup as shown while it
    /// is still animating in.
    /// </summary>
    public void Show(PopupData popupData, Action callback)
    {
        PopupData = popupData;
        IsShown = true;

        // Screens with an aspect ratio of at least ratio_217x100 use CameraFit2x1. All other
        // screens use CameraFit.
        _popupManager.PopupCamera.Tk2dCamera.CurrentResolutionOverride.autoScaleMode =
            DeviceInfo.DeviceAspectRatio >= DeviceAspectRatio.ratio_217x100 ?
            _settings.CameraFit2x1 :
            _settings.CameraFit;

        _anchors.ForEach(a => a.AnchorCamera = _popupManager.PopupCamera.Camera);

        CloseButtonShow();
        
        OnShow(callback);
    }

    private void CloseButtonShow()
    {
        if (_closeButton == null)
        {
            return;
        }

        // With the default 3.5 the button grows from zero to full size between 3.5 s and 4.0 s
        // after Show (a 0.5 s OutBack tween after the delay).
        if (_closeButtonShowTime == 0f)
        {
            _closeButton.localScale = Vector3.one;
        }
        else
        {
            _closeButton.localScale = Vector3.zero;
            _closeButton.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(_closeButtonShowTime);
        }
    }

    public void Hide(Action callback)
    {
        // IsShown is cleared before the hide animation runs. RemoveAllFromStack treats any popup
        // that is not shown as removable.
        IsShown = false;
        OnHide(callback);
    }

    protected abstract void OnShow(Action callback);

    protected abstract void OnHide(Action callback);

    #endregion
}
