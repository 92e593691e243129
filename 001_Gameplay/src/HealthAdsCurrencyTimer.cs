/*
 * Keeps the health ad timestamp in the wallet and rewards a watched ad with 30% of maximum health.
 */
using System;
using UnityEngine;

public class HealthAdsCurrencyTimer : AbstractAdsCurrencyTimer
{
    public override CurrencyType CurrencyType => CurrencyType.health;

    protected override DateTime LastAdsShowTime
    {
        get
        {
            return _user.Wallet.LastHealthAdsRewardTime;
        }
        set
        {
            _user.Wallet.LastHealthAdsRewardTime = value;
        }
    }

    protected override void CurrencyAccrual()
    {
        // Max 12 gives 3.6, rounded to 4.
        _userWalletService.Health += Mathf.RoundToInt(0.3f * _userWalletService.HealthMaxValue);
    }
}
