/*
 * Keeps the energy ad timestamp in the wallet and rewards a watched ad with a fifth of maximum
 * energy.
 */
using System;
using UnityEngine;

public class EnergyAdsCurrencyTimer : AbstractAdsCurrencyTimer
{
    public override CurrencyType CurrencyType => CurrencyType.energy;

    protected override DateTime LastAdsShowTime
    {
        get
        {
            return _user.Wallet.LastEnergyAdsRewardTime;
        }
        set
        {
            _user.Wallet.LastEnergyAdsRewardTime = value;
        }
    }

    protected override void CurrencyAccrual()
    {
        // Max 47 gives 9.4, rounded to 9.
        _userWalletService.Energy += Mathf.RoundToInt(0.2f * _userWalletService.EnergyMaxValue);
    }
}
