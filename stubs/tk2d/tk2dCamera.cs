// Stand-in for 2D Toolkit's cameras (tk2dCamera, tk2dCameraResolutionOverride, tk2dCameraAnchor): an orthographic view of the native resolution scaled to the screen; only the members the game calls.
using System;
using UnityEngine;

[Serializable]
public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode
    {
        None,
        FitWidth,
        FitHeight,
    }

    public AutoScaleMode autoScaleMode = AutoScaleMode.None;
}

// Sits beside a UnityEngine.Camera and keeps its orthographic size matching the visible area.
public class tk2dCamera : MonoBehaviour
{
    public int nativeResolutionWidth = 640;
    public int nativeResolutionHeight = 1136;
    public float pixelsPerMeter = 100;

    [SerializeField]
    private tk2dCameraResolutionOverride resolutionOverride = new tk2dCameraResolutionOverride();

    public tk2dCameraResolutionOverride CurrentResolutionOverride
    {
        get
        {
            if (resolutionOverride == null)
                resolutionOverride = new tk2dCameraResolutionOverride();
            return resolutionOverride;
        }
    }

    // The visible area in world units, centred on the camera.
    public Rect ScreenExtents
    {
        get
        {
            float width = Screen.width;
            float height = Screen.height;
            float scale = 1;
            if (CurrentResolutionOverride.autoScaleMode == tk2dCameraResolutionOverride.AutoScaleMode.FitWidth)
                scale = width / nativeResolutionWidth;
            else if (CurrentResolutionOverride.autoScaleMode == tk2dCameraResolutionOverride.AutoScaleMode.FitHeight)
                scale = height / nativeResolutionHeight;
            width /= scale * pixelsPerMeter;
            height /= scale * pixelsPerMeter;
            return new Rect(-width / 2, -height / 2, width, height);
        }
    }

    private void OnEnable()
    {
        ApplyToCamera();
    }

    private void LateUpdate()
    {
        ApplyToCamera();
    }

    private void ApplyToCamera()
    {
        Camera camera = GetComponent<Camera>();
        if (camera == null)
            return;
        camera.orthographic = true;
        camera.orthographicSize = ScreenExtents.height / 2;
    }
}

// Pins its object to a point of the screen seen by AnchorCamera (a camera with a tk2dCamera).
public class tk2dCameraAnchor : MonoBehaviour
{
    public enum Anchor
    {
        UpperLeft, UpperCenter, UpperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight,
    }

    public Anchor anchorPoint = Anchor.UpperLeft;
    public Vector2 anchorOffsetPixels;

    [SerializeField]
    private Camera anchorCamera;

    public Camera AnchorCamera
    {
        get => anchorCamera;
        set => anchorCamera = value;
    }

    private void LateUpdate()
    {
        if (anchorCamera == null)
            return;
        tk2dCamera view = anchorCamera.GetComponent<tk2dCamera>();
        if (view == null)
            return;
        Rect extents = view.ScreenExtents;
        int column = (int)anchorPoint % 3;
        int row = (int)anchorPoint / 3;
        Vector3 origin = anchorCamera.transform.position;
        float x = origin.x + extents.xMin + extents.width * column / 2 + anchorOffsetPixels.x / view.pixelsPerMeter;
        float y = origin.y + extents.yMax - extents.height * row / 2 + anchorOffsetPixels.y / view.pixelsPerMeter;
        transform.position = new Vector3(x, y, transform.position.z);
    }
}
