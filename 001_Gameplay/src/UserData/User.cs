/*
 * Keeps the player's save data in memory and writes it to a file at most once per frame.
 * Properties hand out the live save objects, so callers change them in place and then call Save,
 * which only sets a flag that Tick turns into one write. Reset clears the file cache and
 * PlayerPrefs, reloads the defaults, and restores in-app purchases and the consent result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Advertisment;
using Common.Obsolete;
using GameSettings;
using UnityEngine;
using UserData.Saves;
using Zenject;

namespace UserData
{
    public class User : ITickable
    {
        private const string UserSavesFile = "UserSaves";
        private const string UserSavesDefaultFilePath = "Settings/DefaultValues/UserSaves";

        [Inject] private readonly ITimeService _timeService;
        [Inject] private readonly Settings _settings;
        [Inject] private readonly IAskForConsent _askForConsent;

        private UserSaves _userSaves;
        private bool _needSave;

        public User()
        {
            // Load uses no injected field, because Zenject fills [Inject] fields only after the
            // constructor returns.
            _userSaves = Load();
        }

        public DateTime LastUpdatedTime => _userSaves.LastUpdatedTime;

        public UserSessionInfo UserSessionInfo => _userSaves.UserSessionInfo;

        public UserWallet Wallet => _userSaves.UserWallet;

        public UserPersonality Personality => _userSaves.UserPersonality;

        public UserWork Work => _userSaves.UserWork;

        public UserActivityValue Relations => _userSaves.UserActivities.Relations;

        public UserActivityValue Politics => _userSaves.UserActivities.Politics;

        public UserActivityValue StartUp => _userSaves.UserActivities.StartUp;

        public UserActivityValue ShowBusiness => _userSaves.UserActivities.ShowBusiness;

        public MiniGamesValues MiniGames => _userSaves.MiniGamesValues;

        public UserAchivements Achivements => _userSaves.UserAchivements;

        public UserRandomEvents RandomEvents => _userSaves.UserRandomEvents;

        public UserEquipment UserEquipment => _userSaves.UserEquipment;

        public void Reset()
        {
            // Read before the wipe and set again at the end, so the reset leaves the consent
            // choice unchanged.
            var consentResult = _askForConsent.ConsentResult;
            // Collected before _userSaves is replaced; keeps only entries whose matching shop
            // entry is bought with real money (inapp).
            var inappPurchasedGoods = (_userSaves.UserWallet.PurchasedGoods ?? new List<UserPurchasedShopGoods>())
                .Where(a => _settings.ShopGoodsSettings.Goods
                    .FirstOrDefault(b => a.GoodsType == b.GoodsType && a.Id == b.Id)?.ShopGoodsPurchaseType ==
                            ShopGoodsPurchaseType.inapp).ToList();

            FileManager.DeleteCache();
            PlayerPrefs.DeleteAll();
            _userSaves = Load();

            foreach (var inappPurchasedGood in inappPurchasedGoods)
            {
                // The defaults may have no purchase list, so one is created before the first add.
                if (Wallet.PurchasedGoods.IsNullOrEmpty()) Wallet.PurchasedGoods = new List<UserPurchasedShopGoods>();

                Wallet.PurchasedGoods.Add(new UserPurchasedShopGoods(inappPurchasedGood.GoodsType, inappPurchasedGood.Id));
            }

            // Only marks the data dirty; the file is written on the next Tick.
            Save();

            _askForConsent.SetConsentResult(consentResult);
        }

        private UserSaves Load()
        {
            if (!FileManager.IsFileExists(UserSavesFile))
                return FileManager.LoadConfigFromResources<UserSaves>(UserSavesDefaultFilePath);

            var data = FileManager.LoadData<UserSaves>(UserSavesFile);

            // A save made before the tutorial is finished is dropped, and play starts from the
            // defaults.
            if (!data.UserSessionInfo.TutorialCompleted)
                return FileManager.LoadConfigFromResources<UserSaves>(UserSavesDefaultFilePath);

            return data;
        }

        public void Save()
        {
            // Many calls within one frame still cause a single write in Tick.
            _needSave = true;
        }

        private void SaveInner()
        {
            _needSave = false;
            // Stamped on every write, so it records when the file was last saved.
            _userSaves.LastUpdatedTime = _timeService.CurrentDateTime;
            FileManager.SaveData(UserSavesFile, _userSaves);
        }

        public void SetUserPersonality(UserPersonality userPersonality)
        {
            _userSaves.UserPersonality = userPersonality;
            Save();
        }

        public void Tick()
        {
            if (!_needSave)
                return;

            SaveInner();
        }
    }
}
