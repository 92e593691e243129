/*
 * Picks one tk2d auto-scale mode from the device aspect ratio in Awake and gives it to every
 * serialized GUI camera and to the tutorial camera, so they all scale the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class BaseGuiController : MonoBehaviour
{
    [Inject]
    protected readonly DeviceInfo _deviceInfo;
    [Inject]
    private readonly Tutorial.TutorialController _tutorialController;

    [SerializeField]
    protected List<tk2dCamera> _tk2dCameras = new List<tk2dCamera>();

    protected virtual void Awake()
    {
        // The less-than test compares enum values by their declared order, so ratios placed below
        // 16:9 fit by height, and 16:9 or wider fit by width.
        var autoScaleMode = _deviceInfo.GetDeviceAspectRatio() < DeviceAspectRatio.ratio_16x9
            ? tk2dCameraResolutionOverride.AutoScaleMode.FitHeight
            : tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
        _tk2dCameras.ForEach(a => a.CurrentResolutionOverride.autoScaleMode = autoScaleMode);
        _tutorialController.TutorialCamera.SetCameraAutoScaleMode(autoScaleMode);
    }
}
