/*
 * Stores the player's resources and purchases. Each resource is kept as an integer. The three
 * ad-reward times stay DateTime.MinValue until set. PurchasedGoods is null until assigned or
 * deserialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class UserWallet
    {
        [JsonProperty] public int Energy { get; set; }
        [JsonProperty] public int SpentEnergy { get; set; }
        [JsonProperty] public int Health { get; set; }
        [JsonProperty] public int Happiness { get; set; }
        [JsonProperty] public int Money { get; set; }
        [JsonProperty] public int MoneyEarned { get; set; }
        [JsonProperty] public int MoneyByCheats { get; set; }
        [JsonProperty] public List<UserPurchasedShopGoods> PurchasedGoods { get; set; }
        [JsonProperty] public DateTime LastEnergyAdsRewardTime;
        [JsonProperty] public DateTime LastHealthAdsRewardTime;
        [JsonProperty] public DateTime LastHappinessAdsRewardTime;
    }
}
