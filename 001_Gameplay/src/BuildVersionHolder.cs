/*
 * Reads the Configs/Version text resource on first request and caches its text in a static field.
 */
using UnityEngine;

/// <summary>
/// Version loading is put in this separate class to be re-used during initialization.
/// </summary>
public class BuildVersionHolder
{
    private static string _loadedVersion;

    public static string GetVersion()
    {
        // An empty cache counts as unloaded, so a missing or empty resource is looked up again on
        // every call.
        if (string.IsNullOrEmpty(_loadedVersion))
        {
            Load();
        }
        return _loadedVersion;
    }

    private static void Load()
    {
        TextAsset version = Resources.Load<TextAsset>("Configs/Version");
        if (version != null)
        {
            _loadedVersion = version.text;
        }

        else
        {
            _loadedVersion = string.Empty;
        }
    }
}
