/*
 * Saves user data every two seconds for the object's lifetime. It also times how long the app was
 * paused using realtimeSinceStartup, and on resume passes the elapsed seconds to energy
 * restoration.
 */
using System.Collections;
using UnityEngine;
using UserData;
using Zenject;

public class TimeMonitor : MonoBehaviour
{
    [Inject] private readonly User _user;
    [Inject] private readonly UserCorrectorsAndTimers _userCorrectorsAndTimers;
	
    private float _cachedTime;
	
    /// <summary>
    /// As a coroutine Start, this loop runs until the object is destroyed or disabled.
    /// </summary>
    private IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(2.0f);
            _user.Save();
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Pause();
        }
        else
        {
            Resume();
        }
    }

    private void Pause()
    {
        _cachedTime = Time.realtimeSinceStartup;
    }

    private void Resume()
    {
        // If a resume arrives with no earlier pause, _cachedTime is still 0 and the whole time
        // since startup is reported.
        float passedTime = Time.realtimeSinceStartup - _cachedTime;
        _userCorrectorsAndTimers.RestoreEnergyAppBackground(passedTime);
        _userCorrectorsAndTimers.DebugMessage($"App resume from background with time {passedTime.ToString()} in seconds");
    }
}
