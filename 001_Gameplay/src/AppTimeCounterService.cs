/*
 * Counts the time the app is in the foreground: the current session and the total over all
 * launches (kept in PlayerPrefs). When the app goes to the background the total is stored and
 * OnSessionInterrupt reports the session length in minutes; the next session starts on resume.
 */
using System;
using UnityEngine;

public class AppTimeCounterService : MonoBehaviour
{
    private const string TotalSessionTimerPrefs = "Common.TotalSessionTimer";

    public event Action<float> OnSessionInterrupt = time => { };

    private float _sessionTimer;

    // Seconds over all launches.
    public float TotalSessionTimer { get; private set; }

    public float TotalSessionTimerMin => TotalSessionTimer / 60f;

    private void Awake()
    {
        TotalSessionTimer = PlayerPrefs.GetFloat(TotalSessionTimerPrefs, 0f);
    }

    private void Update()
    {
        _sessionTimer += Time.unscaledDeltaTime;
        TotalSessionTimer += Time.unscaledDeltaTime;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            return;
        }

        SaveTotal();
        OnSessionInterrupt(_sessionTimer / 60f);
        _sessionTimer = 0f;
    }

    private void OnApplicationQuit()
    {
        SaveTotal();
    }

    private void SaveTotal()
    {
        PlayerPrefs.SetFloat(TotalSessionTimerPrefs, TotalSessionTimer);
        PlayerPrefs.Save();
    }
}
