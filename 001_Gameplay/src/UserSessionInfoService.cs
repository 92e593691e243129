/*
 * Manages session flags, the daily reward streak and one-time Facebook rewards. Initialize reads a
 * prefs-backed first-start flag, then updates the streak from the hours since the last stored
 * bonus time, and subscribes to Facebook login and share events; Dispose removes those
 * subscriptions. Daily amounts come from a ten-day table, and every change to user data is
 * followed by a save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UserData;
using Zenject;

public class UserSessionInfoService : IDisposable, IInitializable
{
    private const string DailyRewardDebugTag = "Daily_Reward";
    private const string IsFirstStartPrefs = "IS_FIRST_START";

    /// <summary>
    /// Hour window: from 20 to under 48 hours since the stored time advances the streak; 48 or more
    /// resets it.
    /// </summary>
    private const int MinDailyBonusTime = 20;
    private const int MaxDailyBonusTime = 48;

    private const int FacebookLoginReward = 1000;
    private const int FacebookSharingReward = 5000;

    [Inject]
    private readonly IDebugService _debugService;

    [Inject]
    private readonly ITimeService _timeService;

    [Inject]
    private readonly Facebook.FacebookService _facebookService;

    [Inject]
    private readonly Facebook.FacebookAnalytics _facebookAnalytics;

    [Inject]
    private readonly User _user;

    [Inject]
    private readonly UserWalletService _userWalletService;

    /// <summary>
    /// Constructed with true, which CheckFirstStart reads before writing false.
    /// </summary>
    private readonly SerializedPrefsBool _isFirstStart = new SerializedPrefsBool(IsFirstStartPrefs, true);

    private readonly Dictionary<int, int> _dailyRewardDictionary = new Dictionary<int, int>
    {
        {1, 100 },
        {2, 150 },
        {3, 250 },
        {4, 750 },
        {5, 850 },
        {6, 1000 },
        {7, 5000 },
        {8, 15000 },
        {9, 21000 },
        {10, 30000 },
    };

    private int MinRewardDay => 1;
    /// <summary>
    /// The table has ten entries, so streak days run from 1 to 10.
    /// </summary>
    private int MaxRewardDay => _dailyRewardDictionary.Count;

    public DateTime LastAdsRewardShowed { get; set; }
    public bool IsFirstStart { get; private set; }
    public bool IsStartGameRandomEventNeedToShow { get; set; }
    public bool IsDailyRewardNeedToShow { get; private set; }
    public int DailyEntryCounter => _user.UserSessionInfo.DailyEntryCounter;
    public bool FacebookLogined => _user.UserSessionInfo.FacebookLogined;
    public bool FacebookShared => _user.UserSessionInfo.FacebookShared;

    public int VisitCasinoPopupCounter
    {
        get
        {
            return _user.UserSessionInfo.VisitCasinoPopupCounter;
        }
        set
        {
            _user.UserSessionInfo.VisitCasinoPopupCounter = value;
            _user.Save();
        }
    }

    public void Initialize()
    {
        CheckFirstStart();
		CheckDailyEntryCounter();

        _facebookService.OnLogin += FacebookLoginHandler;
        _facebookService.OnShareLink += FacebookShareLinkHandler;
    }

    public void Dispose()
    {
        _facebookService.OnLogin -= FacebookLoginHandler;
        _facebookService.OnShareLink -= FacebookShareLinkHandler;
    }

    private void FacebookLoginHandler(bool result)
    {
        // Rewards only the first successful login; failed logins and later ones change nothing.
        if (FacebookLogined || result == false)
        {
            return;
        }

        _userWalletService.Money += FacebookLoginReward;
        _user.UserSessionInfo.FacebookLogined = true;
        _user.Save();
    }

    private void FacebookShareLinkHandler()
    {
        if (FacebookShared)
        {
            return;
        }

        _userWalletService.Money += FacebookSharingReward;
        _user.UserSessionInfo.FacebookShared = true;
        _user.Save();
    }

    public void DailyBonusReceived()
    {
        IsDailyRewardNeedToShow = false;
    }

    public int GetDailyBonusValue(int dayId)
    {
        // Out-of-range days map to the nearest end, e.g. day 0 gives 100 and day 14 gives 30000.
        dayId = Mathf.Clamp(dayId, MinRewardDay, MaxRewardDay);

        _dailyRewardDictionary.TryGetValue(dayId, out var value);
        return value;
    }

    private void CheckFirstStart()
    {
        IsFirstStart = _isFirstStart.Value;
        // The start-of-game random event is shown on every launch except the first.
        IsStartGameRandomEventNeedToShow = !IsFirstStart;

        if (!_isFirstStart.Value)
        {
            return;
        }

        _isFirstStart.Value = false;
        // The first launch stamps the bonus time without raising the reward flag, so the first
        // daily reward appears on a later launch.
        _user.UserSessionInfo.LastDailyBonusReceivingTime = _timeService.CurrentDateTime;
        _user.Save();
    }

    private void CheckDailyEntryCounter()
    {
        // Skipped on the first launch because CheckFirstStart has just stamped the time.
        if (IsFirstStart)
        {
            return;
        }

        // Negative hours mean the clock now reads earlier than the stored time; that case resets
        // the streak below.
        var hoursSinceBonus = (_timeService.CurrentDateTime - _user.UserSessionInfo.LastDailyBonusReceivingTime).TotalHours;

        if (hoursSinceBonus >= 0 && hoursSinceBonus < MinDailyBonusTime)
        {
            _debugService.Log(DailyRewardDebugTag, $"already received", Color.magenta);
            return;
        }

        // E.g. 30 hours with counter 4 gives 5, while a counter of 10 stays at 10 because of the
        // clamp.
        if (hoursSinceBonus >= MinDailyBonusTime && hoursSinceBonus < MaxDailyBonusTime)
        {
            _user.UserSessionInfo.DailyEntryCounter = Mathf.Clamp(
                    _user.UserSessionInfo.DailyEntryCounter + 1,
                    MinRewardDay,
                    MaxRewardDay);
            _debugService.Log(DailyRewardDebugTag, $"counter set to {_user.UserSessionInfo.DailyEntryCounter}", Color.magenta);
        }

        if (hoursSinceBonus >= MaxDailyBonusTime || hoursSinceBonus < 0)
        {
            _user.UserSessionInfo.DailyEntryCounter = MinRewardDay;
            _debugService.Log(DailyRewardDebugTag, "counter reset to 1", Color.magenta);
        }

        // Reached in every case except under 20 hours, so the window runs from this launch, not
        // from claiming; DailyBonusReceived only clears the flag.
        _user.UserSessionInfo.LastDailyBonusReceivingTime = _timeService.CurrentDateTime;
        IsDailyRewardNeedToShow = true;
        _user.Save();
    }
}
