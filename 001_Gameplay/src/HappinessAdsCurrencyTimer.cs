/*
 * Keeps the happiness ad timestamp in the wallet and rewards a watched ad with 30% of maximum
 * happiness.
 */
using System;
using UnityEngine;

public class HappinessAdsCurrencyTimer : AbstractAdsCurrencyTimer
{
    public override CurrencyType CurrencyType => CurrencyType.happiness;

    protected override DateTime LastAdsShowTime
    {
        get
        {
            return _user.Wallet.LastHappinessAdsRewardTime;
        }
        set
        {
            _user.Wallet.LastHappinessAdsRewardTime = value;
        }
    }

    protected override void CurrencyAccrual()
    {
        // Max 33 gives 9.9, rounded to 10.
        _userWalletService.Happiness += Mathf.RoundToInt(0.3f * _userWalletService.HappinessMaxValue);
    }
}
