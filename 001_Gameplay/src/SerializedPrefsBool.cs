/*
 * A bool kept in PlayerPrefs under a key (as 1 or 0); reads give the default until a value is set.
 */
using UnityEngine;

public class SerializedPrefsBool
{
    private readonly string _key;
    private readonly bool _defaultValue;

    public SerializedPrefsBool(string key, bool defaultValue)
    {
        _key = key;
        _defaultValue = defaultValue;
    }

    public bool Value
    {
        get { return PlayerPrefs.GetInt(_key, _defaultValue ? 1 : 0) != 0; }
        set
        {
            PlayerPrefs.SetInt(_key, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
