/*
 * Draws a frame-time and frames-per-second readout along the bottom edge of the screen, with the
 * font size scaled to the screen height.
 */
using UnityEngine;

public class ApplicationDebug : MonoBehaviour
{
    private const float TextScalCoef = 0.02f;

    private float deltaTime = 0.0f;

    private void Update()
    {
        // Exponential smoothing moves the average a tenth of the way toward the latest unscaled
        // frame time each frame, so going from 0.016 with a 0.026 frame gives 0.017.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    private void OnGUI()
    {
        var width = Screen.width;
        var height = Screen.height;
        var rect = new Rect(0, height * 0.98f, width, height * TextScalCoef);

        var style = new GUIStyle
        {
            alignment = TextAnchor.UpperLeft,
            fontSize = Mathf.RoundToInt(height * TextScalCoef),
            normal = {textColor = new Color(1, 1, 1)}
        };

        var ms = deltaTime * 1000.0f;
        var fps = 1.0f / deltaTime;
        var text = $"{ms:0.0} ms ({fps:0.} fps)";

        GUI.Label(rect, text, style);
    }
}
