/*
 * Writes debug messages to the engine log, prefixed with their tag; the color is only a display
 * hint for a colored console and is not kept.
 */
using UnityEngine;

public class DebugService : IDebugService
{
    public void Log(string message, Color color)
    {
        Debug.Log(message);
    }

    public void Log(string tag, string message)
    {
        Debug.Log($"[{tag}] {message}");
    }

    public void Log(string tag, string message, Color color)
    {
        Log(tag, message);
    }
}
