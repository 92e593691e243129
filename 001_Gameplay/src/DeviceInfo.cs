/*
 * Classifies the screen when constructed, storing device type, raw ratio and nearest named aspect
 * in static properties. Each Tick compares Screen.orientation with the last value seen and raises
 * OnScreenOrientationChange only when it differs. The statics hold defaults until an instance
 * exists, and each new instance overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenject;
using UnityEngine;

public enum DeviceType
{
    Phone = 1,
    Tablet = 2
}

public enum DeviceAspectRatio
{
	/// <summary>4:3 (1.33)</summary>
	ratio_4x3,
	/// <summary>3:2 (1.5)</summary>
	ratio_3x2,
	/// <summary>16:10 (1.6)</summary>
	ratio_16x10,
	/// <summary>16:9 (1.777778)</summary>
	ratio_16x9,
	/// <summary>2:1 (2)</summary>
	ratio_2x1,
	/// <summary>21.7:10 (2.17)</summary>
	ratio_217x100
}

public sealed class DeviceInfo : ITickable
{
	/// <summary>
	/// Gets type of device.
	/// </summary>
	public static DeviceType DeviceType { get; private set; }

    public static float DeviceAspectRatioRaw { get; private set; }

    public static DeviceAspectRatio DeviceAspectRatio { get; private set; }

    public static bool IsIphoneX { get; private set; }


    /// <summary>
    /// The empty default handler lets Invoke run without a null check.
    /// </summary>
    public event Action<ScreenOrientation> OnScreenOrientationChange = orientation => { };

    /// <summary>
    /// Reference value for each named aspect. Every enum member needs an entry, or
    /// GetDeviceAspectRatioFloat(DeviceAspectRatio) throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<DeviceAspectRatio, float> _aspectRatios;
    static DeviceInfo()
    {
        var ratios = new Dictionary<DeviceAspectRatio, float>();
        ratios.Add(DeviceAspectRatio.ratio_2x1, 2f);
        ratios.Add(DeviceAspectRatio.ratio_3x2, 1.5f);
        ratios.Add(DeviceAspectRatio.ratio_4x3, 4 / 3f);
        ratios.Add(DeviceAspectRatio.ratio_16x9, 16 / 9f);
        ratios.Add(DeviceAspectRatio.ratio_16x10, 1.6f);
        ratios.Add(DeviceAspectRatio.ratio_217x100, 2.17f);

        _aspectRatios = ratios;
    }

    public DeviceInfo()
    {
        DeviceType = GetDeviceType();
        DeviceAspectRatioRaw = GetDeviceAspectRatioFloat();
        DeviceAspectRatio = GetDeviceAspectRatio();
        IsIphoneX = GetIsIphoneX();
        _screenOrientation = Screen.orientation;
    }

    private ScreenOrientation _screenOrientation;
    public void Tick()
    {
        // Orientation is polled, so a change that reverts before the next tick is not reported.
        if (_screenOrientation == Screen.orientation)
            return;
        
        _screenOrientation = Screen.orientation;
        OnScreenOrientationChange.Invoke(_screenOrientation);
    }


    DeviceType GetDeviceType()
    {
        // Screen size in inches is pixels divided by dpi. For example, 1536x2048 at 264 dpi gives
        // about 5.8 by 7.8 inches, a diagonal near 9.7, which counts as Tablet.
        var x = Screen.width / Screen.dpi;
        var y = Screen.height / Screen.dpi;
        var diagonal = Mathf.Sqrt(Mathf.Pow(x, 2f) + Mathf.Pow(y, 2f));

		// When dpi is zero the division gives infinity, but the dpi check then falls back to
		// Phone.
		return Screen.dpi > 0 && diagonal > 6.5f ? DeviceType.Tablet : DeviceType.Phone;
    }

    public static float GetDeviceAspectRatioFloat()
    {
        // Divides the longer side by the shorter, so the result is at least 1 whatever the
        // orientation. For example, 1080x2340 gives about 2.17.
        return Screen.width > Screen.height ? (float) Screen.width / Screen.height : (float) Screen.height / Screen.width;
    }

    public static float GetDeviceAspectRatioFloat(DeviceAspectRatio aspectRatio)
    {
        return _aspectRatios[aspectRatio];
    }

    public DeviceAspectRatio GetDeviceAspectRatio()
    {
        float deviceAspectRatio = Screen.width > Screen.height ? (float)Screen.width / Screen.height : (float)Screen.height / Screen.width;
        var coefs = new List<AspectCoef>()
        {
            new AspectCoef(DeviceAspectRatio.ratio_4x3, Mathf.Abs(deviceAspectRatio - GetDeviceAspectRatioFloat(DeviceAspectRatio.ratio_4x3))),
            new AspectCoef(DeviceAspectRatio.ratio_3x2, Mathf.Abs(deviceAspectRatio - GetDeviceAspectRatioFloat(DeviceAspectRatio.ratio_3x2))),
            new AspectCoef(DeviceAspectRatio.ratio_16x10, Mathf.Abs(deviceAspectRatio - GetDeviceAspectRatioFloat(DeviceAspectRatio.ratio_16x10))),
            new AspectCoef(DeviceAspectRatio.ratio_16x9, Mathf.Abs(deviceAspectRatio - GetDeviceAspectRatioFloat(DeviceAspectRatio.ratio_16x9))),
            new AspectCoef(DeviceAspectRatio.ratio_2x1, Mathf.Abs(deviceAspectRatio - GetDeviceAspectRatioFloat(DeviceAspectRatio.ratio_2x1))),
            new AspectCoef(DeviceAspectRatio.ratio_217x100, Mathf.Abs(deviceAspectRatio - GetDeviceAspectRatioFloat(DeviceAspectRatio.ratio_217x100))),
        };
        // Picks the reference ratio nearest the measured one: 1.7 is 0.078 from 16:9 and 0.1 from
        // 16:10, giving ratio_16x9. OrderBy is stable, so an exact tie goes to the entry listed
        // first.
        coefs = coefs.OrderBy(a => a.Coef).ToList();
        return coefs[0].Aspect;
    }

    public bool GetIsIphoneX() { return false; }

    /// <summary>
    /// Pairs an aspect with its distance from the measured ratio so the list can be sorted.
    /// </summary>
    private class AspectCoef
    {
        public AspectCoef(DeviceAspectRatio aspect, float coef)
        {
            Aspect = aspect;
            Coef = coef;
        }
        public DeviceAspectRatio Aspect { get; }
        public float Coef { get; }
    }
}
