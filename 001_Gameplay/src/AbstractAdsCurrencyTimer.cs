/*
 * Enforces a 600-second cooldown on an ad reward, measured from a timestamp each subclass keeps in
 * the user's wallet; AdsShowed stamps the current time first, then the subclass adds currency.
 */
using System;
using UnityEngine;
using Zenject;

public abstract class AbstractAdsCurrencyTimer
{
    private const int AdsCooldownInSeconds = 600;

    [Inject]
    protected readonly UserData.User _user;

    [Inject]
    private readonly ITimeService _timeService;

    [Inject]
    protected readonly UserData.UserWalletService _userWalletService;

    public abstract CurrencyType CurrencyType { get; }
    protected abstract DateTime LastAdsShowTime { get; set; }

    public bool IsAdsAvailable()
    {
        return (_timeService.CurrentDateTime - LastAdsShowTime).TotalSeconds >= AdsCooldownInSeconds;
    }

    public string GetAdsTimerString()
    {
        // Remaining time, e.g. 130 s elapsed gives 470 s, printed 07:50; only minutes and seconds
        // are shown.
        var timerTs = new TimeSpan(0, 0, 0, AdsCooldownInSeconds) - (_timeService.CurrentDateTime - LastAdsShowTime);
        return $"{timerTs.Minutes:00}:{timerTs.Seconds:00}";
    }

    protected abstract void CurrencyAccrual();

    public void AdsShowed()
    {
        LastAdsShowTime = _timeService.CurrentDateTime;
        CurrencyAccrual();
    }
}
