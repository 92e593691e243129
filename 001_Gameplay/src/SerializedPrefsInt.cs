/*
 * An int kept in PlayerPrefs under a key; reads give the default until a value is set.
 */
using UnityEngine;

public class SerializedPrefsInt
{
    private readonly string _key;
    private readonly int _defaultValue;

    public SerializedPrefsInt(string key, int defaultValue)
    {
        _key = key;
        _defaultValue = defaultValue;
    }

    public int Value
    {
        get { return PlayerPrefs.GetInt(_key, _defaultValue); }
        set
        {
            PlayerPrefs.SetInt(_key, value);
            PlayerPrefs.Save();
        }
    }
}
