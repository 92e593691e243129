/*
 * Manages the user's four currencies (energy, health, happiness and money), which are stored in
 * the user's wallet and saved after each change. The caps and the energy restore rate grow with
 * purchased premium in-app products. Each currency setter clamps its value, does nothing if the
 * value is unchanged, reports achievements, saves and raises its change event. Click actions are
 * checked and then applied through these setters, with energy costs scaled by happiness. The
 * service also records shop goods ownership and derives a level per goods type. Initialize creates
 * the ad-reward timers, which the ads methods look up by currency.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook;
using GameSettings;
using InAppPurchasing;
using PushNotifications;
using Tutorial;
using UnityEngine;
using UserData.Saves;
using Zenject;

namespace UserData
{
    public class UserWalletService : IInitializable
    {
        [Inject] private readonly DiContainer _diContainer;
        
        [Inject] private readonly PushController _pushController;

        [Inject] private readonly TutorialController _tutorialController;
        
        [Inject] private readonly InAppDictionary _inAppDictionary;

        [Inject] private readonly Settings _settings;

        [Inject] private readonly FacebookAnalytics _facebookAnalytics;
        
        [Inject] private readonly User _user;

        [Inject] private readonly PopupManager _popupManager;

        [Inject] private readonly UserPersonalityService _userPersonalityService;

        [Inject] private readonly UserWorkService _userWorkService;

        [Inject] private readonly AchivementsService _achivementsService;
        
        /// <summary>
        /// Each event starts with an empty handler, so it can be invoked without a null check.
        /// </summary>
        public event System.Action OnEnergyValueChanged = () => { };

        public event System.Action OnHealthValueChanged = () => { };

        public event System.Action OnHappinessValueChanged = () => { };

        public event System.Action OnMoneyValueChanged = () => { };

        public event System.Action<ShopGoodsType, string> OnGoodsPurchased = (goodsType, id) => { };

        public event System.Action<string, bool> OnClothesPurchased = (id, isPartner) => { };

        private List<AbstractAdsCurrencyTimer>
            _adsCurrencyTimers = new List<AbstractAdsCurrencyTimer>();

        public void Initialize()
        {
            // Builds one timer per rewarded currency through the container so they receive
            // injection. Money has no timer here, so lookups for it return null.
            _adsCurrencyTimers = new List<AbstractAdsCurrencyTimer>
            {
                _diContainer.Instantiate<EnergyAdsCurrencyTimer>(),
                _diContainer.Instantiate<HealthAdsCurrencyTimer>(),
                _diContainer.Instantiate<HappinessAdsCurrencyTimer>()
            };
        }

        #region Wallet
        
        public int EnergyMaxValue
        {
            get
            {
                // Each premium transport product raises the energy cap, by up to 5 + 10 + 15 = 30
                // above the default.
                return  _settings.WalletSettings.EnergyDefaultValue 
                        + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumTransport1).IsPurchased ? 5 : 0)  
                        + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumTransport2).IsPurchased ? 10 : 0)  
                        + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumTransport3).IsPurchased ? 15 : 0);
            }
        }

        public int HealthMaxValue
        {
            get
            {
                // The premium pet products raise the cap by 5 each. PremiumPet1_4 counts toward
                // both health and happiness.
                return  _settings.WalletSettings.HealthDefaultValue
                        + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumPet1_3).IsPurchased ? 5 : 0) 
                        + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumPet1_4).IsPurchased ? 5 : 0);
            }
        }

        public int HappinessMaxValue
        {
            get
            {
                return  _settings.WalletSettings.HappinessDefaultValue 
                        + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumPet1_2).IsPurchased ? 5 : 0) 
                        + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumPet1_4).IsPurchased ? 5 : 0);
            }
        } 

        public int Energy
        {
            get => _user.Wallet.Energy;
            set
            {
                // Values are clamped to the range 0 to EnergyMaxValue. For example, at cap 20,
                // setting 25 stores 20.
                int clampedValue = Mathf.Clamp(value, 0, EnergyMaxValue);
                
                if(clampedValue == _user.Wallet.Energy)
                    return;
                
                // Only a decrease counts as spending. The spent amount feeds the spent-energy
                // total, work pay progress and the energy-spent achievement.
                if (clampedValue < _user.Wallet.Energy)
                {
                    int spentValue = _user.Wallet.Energy - clampedValue;
                    SpentEnergy += spentValue;
                    _userWorkService.SpentEnergy(spentValue);
                    _achivementsService.IncAchivement(AchivementId.EnergySpent, spentValue);
                }

                _user.Wallet.Energy = clampedValue;
                _user.Save();
                OnEnergyValueChanged.Invoke();
            }
        }

        public float EnergyRestoreRate
        {
            get
            {
                // Each premium house product lowers the restore factor. With all three owned it is
                // 1 − 0.05 − 0.1 − 0.15 = 0.7.
                return 1 - (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumHouse1).IsPurchased ? 0.05f : 0) 
                         - (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumHouse2).IsPurchased ? 0.1f : 0) 
                         - (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumHouse3).IsPurchased ? 0.15f : 0);
            }
        }

        public int SpentEnergy
        {
            get => _user.Wallet.SpentEnergy;
            set
            {
                // The total is kept non-negative. Each change saves the user and then calls
                // CheckAge.
                _user.Wallet.SpentEnergy = Mathf.Clamp(value, 0, int.MaxValue);
                _user.Save();
                
                _userPersonalityService.CheckAge();
            }
        }

        /// <summary>
        /// Health scales the restore time. Health below 30 makes restoring 1.3× slower, and above
        /// 70 makes it 0.7× (faster). For example, all house products plus health 80 give 0.7 × 0.7
        /// = 0.49, so one point takes 73.5 s.
        /// </summary>
        public float EnergyResrotingCoef
            => EnergyRestoreRate * (Health < 30 ? 1.3f : 
                                    Health > 70 ? 0.7f : 1);
        /// <summary>
        /// Happiness scales energy costs the same way: ×1.3 below 30, ×0.7 above 70, and ×1 from 30
        /// to 70 inclusive.
        /// </summary>
        public float EnergySpentCoef
            => Happiness < 30 ? 1.3f : 
                              Happiness > 70 ? 0.7f : 1;

        public int Health
        {
            get => _user.Wallet.Health;
            set
            {
                int clampedValue = Mathf.Clamp(value, 0, HealthMaxValue);
                
                if(clampedValue == _user.Wallet.Health)
                    return;
                
                // Only gains count toward the health-earned achievement. Losses only store the
                // value and notify.
                if (clampedValue > _user.Wallet.Health)
                {
                    _achivementsService.IncAchivement(AchivementId.HealthEarned, clampedValue - _user.Wallet.Health);
                }
                
                _user.Wallet.Health = clampedValue;
                _user.Save();
                OnHealthValueChanged.Invoke();
            }
        } 

        public int Happiness
        {
            get => _user.Wallet.Happiness;
            set
            {
                int clampedValue = Mathf.Clamp(value, 0, HappinessMaxValue);
                
                if(clampedValue == _user.Wallet.Happiness)
                    return;

                // Only gains count toward the happiness-earned achievement.
                if (clampedValue > _user.Wallet.Happiness)
                {
                    _achivementsService.IncAchivement(AchivementId.HappinessEarned, clampedValue - _user.Wallet.Happiness);
                }
                
                _user.Wallet.Happiness = clampedValue;
                _user.Save();
                OnHappinessValueChanged.Invoke();
            }
        }

        public int Money
        {
            get => _user.Wallet.Money;
            set
            {
                int clampedValue = Mathf.Clamp(value, 0, int.MaxValue);
                
                if(clampedValue == _user.Wallet.Money)
                    return;
                
                // A gain is reported both to achievements and as a MoneyEarned analytics event
                // carrying the earned amount. A loss counts toward MoneySpent.
                if (clampedValue > _user.Wallet.Money)
                {
                    var earnedValue = clampedValue - _user.Wallet.Money;
                    _achivementsService.IncAchivement(AchivementId.MoneyEarned, earnedValue);
                    
                    _facebookAnalytics.LogEvent("MoneyEarned", null, new Dictionary<string, object> { { "Content ID", earnedValue } });
                }
                else
                {
                    _achivementsService.IncAchivement(AchivementId.MoneySpent, _user.Wallet.Money - clampedValue);
                }

                _user.Wallet.Money = clampedValue;
                _user.Save();
                OnMoneyValueChanged.Invoke();
            }
        } 

        #endregion
        
        
        #region AdsCurrencyTimer

        public AbstractAdsCurrencyTimer GetAdsCurrencyTimer(CurrencyType currencyType)
        {
            // Returns the first timer for the currency, or null if none was created, so the
            // methods below handle null.
            return _adsCurrencyTimers.FirstOrDefault(a => a.CurrencyType == currencyType);
        }

        public bool IsAdsAvailable(CurrencyType currencyType)
        {
            var adsCurrencyTimer = GetAdsCurrencyTimer(currencyType);

            // A currency without a timer never has an ad available.
            return adsCurrencyTimer != null && adsCurrencyTimer.IsAdsAvailable();
        }

        public string GetAdsCooldownString(CurrencyType currencyType)
        {
            var adsCurrencyTimer = GetAdsCurrencyTimer(currencyType);

            return adsCurrencyTimer == null ? string.Empty : adsCurrencyTimer.GetAdsTimerString();
        }

        public void AdsShowed(CurrencyType currencyType)
        {
            var adsCurrencyTimer = GetAdsCurrencyTimer(currencyType);

            if (adsCurrencyTimer == null)
                return;
            
            adsCurrencyTimer.AdsShowed();
        }

        #endregion


        #region Goods

        /// <summary>
        /// The purchased premium clothes products add up to a sale value, at most 0.03 + 0.05 +
        /// 0.07 = 0.15.
        /// </summary>
        public float ShopGoodsSaleValue
            => (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumClothes1).IsPurchased ? 0.03f : 0)
             + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumClothes2).IsPurchased ? 0.05f : 0)
             + (_inAppDictionary.GetObject<NonConcumableProductData>(InAppProduct.PremiumClothes3).IsPurchased ? 0.07f : 0);

        public int Clothes => GetLevelOfGoods(ShopGoodsType.Clothes);
        public int Transport => GetLevelOfGoods(ShopGoodsType.Transport);
        public int House => GetLevelOfGoods(ShopGoodsType.House);
        public int Pet => GetLevelOfGoods(ShopGoodsType.Pet);
        
        public int GetEnergyCost(int value)
        {
            // Scales a raw energy change by EnergySpentCoef and rounds up, keeping the magnitude
            // at least 1. For example, −5 at 1.3 gives −6.5, which rounds up to −6. −1 at 0.7
            // gives −0.7, which rounds up to 0 and is then clamped to −1. Mathf.Sign returns 1 for
            // zero, so a zero value costs +1.
            return Mathf.Sign(value) > 0 ? 
                Mathf.Clamp(Mathf.CeilToInt(value * EnergySpentCoef), 1, int.MaxValue) : 
                Mathf.Clamp(Mathf.CeilToInt(value * EnergySpentCoef), int.MinValue, -1);
        }

        public bool CheckAction(AbstractClickAction action, bool withPopup = true)
        {
            //energy check
            if (!CheckEffect(action, CurrencyType.energy))
            {
                // Running out of energy after the tutorial calls the push controller's
                // confirmation request when push is not yet available.
                if (_tutorialController.IsTutorialCompleted && !_pushController.IsAvailable)
                {
                    _pushController.PushRequestConfirm();
                }

                if (withPopup)
                {
                    _popupManager.ShowPopup(PopupId.NotEnoughEnergy, null, false);
                }
                
                return false;
            }
            
            //health check
            if (!CheckEffect(action, CurrencyType.health))
            {
                if (withPopup)
                {
                    _popupManager.ShowPopup(PopupId.NotEnoughHealth);
                }
                
                return false;
            }
            
            //happiness check
            if (!CheckEffect(action, CurrencyType.happiness))
            {
                if (withPopup)
                {
                    _popupManager.ShowPopup(PopupId.NotEnoughHappiness);
                }
                
                return false;
            }
            
            //money check
            if (!CheckEffect(action, CurrencyType.money))
            {
                if (withPopup)
                {
                    _popupManager.ShowPopup(PopupId.NotEnoughMoney);
                }
                
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Only the first effect of the given currency is checked. A missing effect or a
        /// non-negative change always passes.
        /// </summary>
        private bool CheckEffect(AbstractClickAction action, CurrencyType currencyType)
        {
            ActionEffect effect = action.Effects.FirstOrDefault(a => a.CurrencyType == currencyType);
            
            if(effect == null || Mathf.Sign(effect.ChangingValue) > 0)
                return true;
            
            int changingValue = Mathf.Abs(effect.ChangingValue);

            switch (effect.CurrencyType)
            {
                case CurrencyType.energy:
                    // Energy is compared against the scaled cost, not the raw value. For example,
                    // a −5 effect at happiness below 30 needs 6 energy.
                    if (Mathf.Abs(GetEnergyCost(effect.ChangingValue)) > Energy)
                        return false;
                    break;
                case CurrencyType.health:
                    if (changingValue > Health)
                        return false;
                    break;
                case CurrencyType.happiness:
                    if (changingValue > Happiness)
                        return false;
                    break;
                case CurrencyType.money:
                    if (changingValue > Money)
                        return false;
                    break;
            }
            
            return true;
        }
        
        public void ApplyAction(AbstractClickAction action)
        {
            // Effects are applied in list order, and each setter clamps. For example, health 10
            // with a −20 effect ends at 0, not −10.
            foreach (var effect in action.Effects)
            {
                switch (effect.CurrencyType)
                {
                    case CurrencyType.energy:
                        // Energy uses the same scaled cost as CheckEffect, so a passed check
                        // matches what is deducted.
                        Energy += GetEnergyCost(effect.ChangingValue);
                        break;
                    case CurrencyType.health:
                        Health += effect.ChangingValue;
                        break;
                    case CurrencyType.happiness:
                        Happiness += effect.ChangingValue;
                        break;
                    case CurrencyType.money:
                        Money += effect.ChangingValue;
                        break;
                }
            }
        }

        public string BestBoughtGoods(ShopGoodsType goodsType)
        {
            // Lists all goods of the type in settings order.
            List<ShopGood> shopGoods = _settings.ShopGoodsSettings.Goods.Where(a => a.GoodsType == goodsType).ToList();
            
            // Picks the first purchased item at the current level for the type.
            var result = shopGoods.FirstOrDefault(a => a.Level == GetLevelOfGoods(goodsType) && IsGoodsPurchased(a.Id));

            // If no purchased item is at the current level, falls back to the first item of the
            // type. First throws if the settings hold no goods of that type.
            return result == null ? shopGoods.First().Id : result.Id;
        }

        public string BestNotBoughtGoods(ShopGoodsType goodsType)
        {
            List<ShopGood> shopGoods = _settings.ShopGoodsSettings.Goods.Where(
                a => a.GoodsType == goodsType && a.ShopGoodsPurchaseType == ShopGoodsPurchaseType.ingame).ToList();
            
            // Looks for the last in-game item exactly one level above the current one. For
            // example, at level 2 it returns the last in-game item of level 3.
            var result = shopGoods.LastOrDefault(a => a.Level == GetLevelOfGoods(goodsType) + 1);
            
            // Without such an item, returns the last in-game item of the type. Last throws if
            // there are none.
            return result == null ? shopGoods.Last().Id : result.Id;
        }

        public bool IsGoodsPurchased(string id)
        {
            // A null or empty purchase list means nothing is owned.
            return !_user.Wallet.PurchasedGoods.IsNullOrEmpty() && _user.Wallet.PurchasedGoods.Any(a => a.Id == id);
        }

        public void PurchasingGoods(ShopGoodsType goodsType, string id, bool isClothesPartner = false)
        {
            // Buying an item that is already owned does nothing, so events and achievements fire
            // once per item.
            if(IsGoodsPurchased(id))
                return;

            if (_user.Wallet.PurchasedGoods.IsNullOrEmpty())
            {
                // The purchase list is created on the first purchase.
                _user.Wallet.PurchasedGoods = new List<UserPurchasedShopGoods>();
            }
            
            _user.Wallet.PurchasedGoods.Add(new UserPurchasedShopGoods(goodsType, id));
            _user.Save();
            
            OnGoodsPurchased.Invoke(goodsType, id);

            if(goodsType == ShopGoodsType.Clothes)
                OnClothesPurchased.Invoke(id, isClothesPartner);

            // Pet purchases have no achievement case, so they only raise the events above.
            switch (goodsType)
            {
                case ShopGoodsType.Clothes:
                    _achivementsService.IncAchivement(AchivementId.CountPurchasedClothes, 1);
                    break;
                case ShopGoodsType.Transport:
                    _achivementsService.IncAchivement(AchivementId.CountPurchasedTransports, 1);
                    break;
                case ShopGoodsType.House:
                    _achivementsService.IncAchivement(AchivementId.CountPurchasedHouses, 1);
                    break;
            }
        } 
        
        public int GetLevelOfGoods(ShopGoodsType goodsType)
        {
            // With no purchases the level is 0.
            if (_user.Wallet.PurchasedGoods.IsNullOrEmpty())
                return 0;
            
            // Among purchased goods of the type, sorted by level, the last one gives the highest
            // owned level. For example, owned levels 1 and 3 give 3.
            var result = _settings.ShopGoodsSettings.Goods.Where(a => a.GoodsType == goodsType 
                                                                      && IsGoodsPurchased(a.Id))
                                                          .OrderBy(a => a.Level).LastOrDefault(a => a.GoodsType == goodsType);
            
            return result != null ? result.Level : 0;
        }

        #endregion
    }
}
