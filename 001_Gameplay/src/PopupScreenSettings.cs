/*
 * Per-screen inspector settings. PopupType decides whether PopupManager fades in the dimmer. The
 * two tk2d scale modes both default to FitHeight. AbstractPopupScreen.Show applies CameraFit2x1 on
 * screens at least as wide as ratio_217x100 and CameraFit on all others.
 */
#region

using System;
using UnityEngine;

#endregion

[Serializable]
public class PopupScreenSettings
{
    #region Fields

    [SerializeField]
    private PopupType _popupType;

    [SerializeField]
    private tk2dCameraResolutionOverride.AutoScaleMode _cameraFit =
        tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;

    [SerializeField]
    private tk2dCameraResolutionOverride.AutoScaleMode _cameraFit2x1 =
        tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;

    #endregion

    #region Properties

    public PopupType PopupType => _popupType;

    public tk2dCameraResolutionOverride.AutoScaleMode CameraFit => _cameraFit;

    public tk2dCameraResolutionOverride.AutoScaleMode CameraFit2x1 => _cameraFit2x1;

    #endregion
}
