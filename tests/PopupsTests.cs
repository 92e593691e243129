// The gameplay popups, opened the way their callers open them, then tapped as a player would.
using System;
using System.Linq;
using GameSettings;
using Gameplay.RandomEvents;
using Host;
using Localization;
using UnityEngine;
using UserData;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test begins with a new save and a character that is past the tutorial, and the asserts
    /// imply 100 money at that point.
    /// </summary>
    public class PopupsTests
    {
        // A new player in the Gameplay scene, past the tutorial (its last step completes it).
        private static string StartGameplay()
        {
            // The folder is returned so that tests can start again on the same save and check what
            // was kept.
            var folder = Play.Start();
            StartTests.CreateCharacterAndPickCareer();
            Play.PastTutorial();
            return folder;
        }

        private static void Show(PopupId popupId, params object[] args)
        {
            // Opens the popup the way its callers do, with null as the second argument and the
            // rest as its parameters, then gives it a second to show.
            Play.Resolve<PopupManager>().ShowPopup(popupId, null, args);
            EngineHost.RunFor(1f);
        }

        /// <summary>
        /// True only when the named popup is the one opened last; a popup lying under a later one
        /// reads as false.
        /// </summary>
        private static bool IsOpen(PopupId popupId) =>
            Play.Resolve<PopupManager>().IsAnyPopupsOpened && Play.Resolve<PopupManager>().LastPopupId == popupId;

        private static UserWalletService Wallet => Play.Resolve<UserWalletService>();

        [Fact]
        public void DailyRewardPaysTheDaysBonusAndCloses()
        {
            StartGameplay();
            var money = Wallet.Money;
            Show(PopupId.DailyReward);
            Assert.True(Play.Shows("Daily Reward") && Play.Shows("30000"));
            Play.Tap("GetRewardButton", 2f);
            // Tapping the reward adds 100 to the wallet and clears the flag, so the popup is not
            // offered again.
            Assert.Equal(money + 100, Wallet.Money);
            Assert.False(IsOpen(PopupId.DailyReward));
            Assert.False(Play.Resolve<UserSessionInfoService>().IsDailyRewardNeedToShow);
        }

        [Fact]
        public void HappyBirthdayComesAfterThreeHundredEnergySpent()
        {
            StartGameplay();
            // Each round fills energy to the maximum and then spends 90, so four rounds spend 360
            // in all; three rounds would spend only 270, below 300.
            for (var i = 0; i < 4; i++)
            {
                Wallet.Energy = Wallet.EnergyMaxValue;
                Wallet.Energy -= 90;
            }
            EngineHost.RunFor(1f);
            Assert.True(IsOpen(PopupId.HappyBirthday));
            Assert.True(Play.Shows("Happy Birthday") && Play.Shows("19"));
            Play.Tap("OkButton");
            Assert.False(IsOpen(PopupId.HappyBirthday));
        }

        [Fact]
        public void SalaryIsPaidOnTheReceiptAndDoubledByAnAd()
        {
            StartGameplay();
            var work = Play.Resolve<UserWorkService>();
            work.SetWork(Play.Resolve<Settings>().WorksSettings.Works.First(a => a.Id == "StartUpWork1"));
            var money = Wallet.Money;
            // With StartUpWork1 taken, spending 60 energy calls the payroll, whose receipt shows
            // 100.
            Wallet.Energy -= 60;
            EngineHost.RunFor(1f);
            Assert.True(IsOpen(PopupId.ReceiptSalary) && Play.Shows("100"));
            Play.Tap("ReceiptSalaryButton", 2f);
            Assert.Equal(money + 100, Wallet.Money);
            // Receiving the salary pays 100 and ends the payroll.
            Assert.False(work.IsPayroll);

            Wallet.Energy = Wallet.EnergyMaxValue;
            Wallet.Energy -= 60;
            EngineHost.RunFor(1f);
            // The ad doubles the second salary to 200, so the total rises by 100 + 200 = 300 over
            // the starting money.
            Play.Tap("DoubleSalaryButton", 2f);
            Assert.True(Play.Shows("200"));
            Play.Tap("ReceiptSalaryButton", 2f);
            Assert.Equal(money + 300, Wallet.Money);
        }

        [Fact]
        public void ANewCareerLevelWithAJobLeadsToTheWorks()
        {
            StartGameplay();
            var activities = Play.Resolve<UserActivitiesService>();
            // Two StartUp completions together with the C1 clothes purchase lead to the new-level
            // popup.
            activities.CompleteCurrentAction(UserActivityType.StartUp);
            activities.CompleteCurrentAction(UserActivityType.StartUp);
            Wallet.PurchasingGoods(ShopGoodsType.Clothes, "C1");
            EngineHost.RunFor(1f);
            Assert.True(IsOpen(PopupId.ActivityNewLevel));
            Assert.True(Play.Shows("You reached a new level in start-up! A new job is open."));
            Play.Tap("ToWorksButton", 1f);
            Assert.False(IsOpen(PopupId.ActivityNewLevel));
            Assert.True(Play.Shows("Junior programmer"));
            // The works list marks the new job, and the mark goes away once that job is tapped.
            Assert.True(Play.Shows("new job!"));
            Play.Tap("OkButton", 1f);
            Play.Tap("StartUpWork1", 1f);
            Assert.False(Play.Shows("new job!"));
        }

        [Fact]
        public void TakingAJobOfLevelFourteenShowsTheNewsPaperOnce()
        {
            StartGameplay();
            // Level 13 plus one completed action takes politics to level 14.
            Play.Resolve<UserActivitiesService>().SetLevel(UserActivityType.Politics, 13);
            Play.Resolve<UserActivitiesService>().CompleteCurrentAction(UserActivityType.Politics);
            EngineHost.RunFor(1f);
            Play.Tap("ToWorksButton", 1f);
            Play.Tap("PoliticsWork3", 1f);
            Assert.True(IsOpen(PopupId.NewsPaper));
            Assert.True(Play.Shows("becomes a minister!"));
            Play.Tap("OkButton", 1f);
            // Switching to another job and taking PoliticsWork3 again shows no popup, so the
            // newspaper shows only once.
            Play.Resolve<UserWorkService>().SetWork(Play.Resolve<Settings>().WorksSettings.Works[0]);
            Play.Tap("PoliticsWork3", 1f);
            Assert.False(Play.Resolve<PopupManager>().IsAnyPopupsOpened);
        }

        [Fact]
        public void RelationsFirstAskForAPartnerThenShowTheirNewLevel()
        {
            StartGameplay();
            var activities = Play.Resolve<UserActivitiesService>();
            var personality = Play.Resolve<UserPersonalityService>();
            activities.CompleteCurrentAction(UserActivityType.Relations);
            activities.CompleteCurrentAction(UserActivityType.Relations);
            EngineHost.RunFor(1f);
            Assert.True(IsOpen(PopupId.CreatePartner));
            // The next button is missing until a sex is picked.
            Assert.Null(Display.Find("SexNextButton"));
            Play.Tap("Female");
            Play.Tap("NameInput");
            // The name is typed through the text input, and the partner later carries exactly that
            // name.
            Play.Type("Anna");
            Play.Tap("SexNextButton");
            Play.Tap("Preset2");
            Play.Tap("PresetsNextButton");
            Assert.True(Play.Shows("Hairstyle") && Play.Shows("Make-up"));
            Play.Tap("HairNext");
            Play.Tap("LookDoneButton", 1f);
            Assert.Equal("Anna", personality.UserPartnerPerson.Name);
            Assert.Equal(Sex.Female, personality.UserPartnerPerson.Sex);

            activities.CompleteCurrentAction(UserActivityType.Relations);
            // A third completion together with a clothes purchase opens the relations new-level
            // popup; the shop congratulation for that purchase opens after it.
            Wallet.PurchasingGoods(ShopGoodsType.Clothes, "C2");
            EngineHost.RunFor(1f);
            Assert.True(IsOpen(PopupId.ActivityNewLevelRelations));
            Play.Tap("OkButton");
            Assert.True(IsOpen(PopupId.ShopCongratulations));
        }

        [Fact]
        public void ShopCongratulationsOffersASharingRewardOnce()
        {
            StartGameplay();
            var money = Wallet.Money;
            Wallet.PurchasingGoods(ShopGoodsType.Transport, "T1");
            EngineHost.RunFor(1f);
            Assert.True(IsOpen(PopupId.ShopCongratulations) && Play.Shows("You have a new vehicle!"));
            Play.Tap("ShareButton", 1f);
            // Sharing pays its reward and removes the button, and the next congratulation has no
            // share button, so the reward is paid only once.
            Assert.Equal(money + 1000 + 5000, Wallet.Money);
            Assert.Null(Display.Find("ShareButton"));
            Play.Tap("OkButton");

            Wallet.PurchasingGoods(ShopGoodsType.Clothes, "C1");
            EngineHost.RunFor(1f);
            Assert.True(Play.Shows("You have new clothes!"));
            Assert.Null(Display.Find("ShareButton"));
        }

        [Fact]
        public void BarbershopChargesOnlyForAChangedLook()
        {
            StartGameplay();
            var personality = Play.Resolve<UserPersonalityService>();
            var hair = personality.UserPerson.PersonLook.Hair.ItemId;
            Play.Tap("MapButton", 1f);
            Play.Tap("BarbershopButton", 1f);
            // Confirming an unchanged look closes the barbershop without any charge, leaving money
            // at 100.
            Play.Tap("LookDoneButton", 1f);
            Assert.False(IsOpen(PopupId.Barbershop));
            Assert.Equal(100, Wallet.Money);

            Play.Tap("BarbershopButton", 1f);
            Play.Tap("HairNext");
            Play.Tap("LookDoneButton");
            Assert.True(Play.Shows("New hairstyle for 5000 $"));
            Play.Tap("BuyButton", 1f);
            // The new hairstyle costs 5000 and only 100 is held, so NotEnoughMoney opens and the
            // hairstyle stays as it was.
            Assert.True(IsOpen(PopupId.NotEnoughMoney));
            Assert.Equal(hair, personality.UserPerson.PersonLook.Hair.ItemId);
            EngineHost.RunFor(4f);
            // The close button is reached by its path inside the popup's clone, after four seconds
            // of waiting.
            Play.Tap("NotEnoughMoney(Clone)/closeButton", 1f);

            Wallet.Money = 6000;
            Play.Tap("BuyButton", 1f);
            Assert.Equal(1000, Wallet.Money);
            // 6000 − 5000 leaves 1000; HairNext moves to the next style and wraps after 10, so
            // style 9 would become 0.
            Assert.Equal((hair + 1) % 10, personality.UserPerson.PersonLook.Hair.ItemId);
            Assert.False(IsOpen(PopupId.Barbershop));
        }

        [Fact]
        public void PlasticSurgeryChangesTheSexAfterTheConfirmation()
        {
            StartGameplay();
            var personality = Play.Resolve<UserPersonalityService>();
            Wallet.Money = 30000;
            Play.Tap("MapButton", 1f);
            Play.Tap("PlasticSurgeryButton", 1f);
            Play.Tap("Female");
            Play.Tap("SexNextButton");
            Play.Tap("LookDoneButton");
            Assert.True(Play.Shows("Change look for 25000 $"));
            // Cancel returns to the editor, which still shows the done button, without charging
            // anything.
            Play.Tap("CancelButton");
            Assert.NotNull(Display.Find("LookDoneButton"));
            Play.Tap("LookDoneButton");
            Play.Tap("BuyButton", 1f);
            // 30000 − 25000 leaves 5000; the sex changes while the name stays the same.
            Assert.Equal(5000, Wallet.Money);
            Assert.Equal(Sex.Female, personality.UserPerson.Sex);
            Assert.Equal("Alex", personality.UserPerson.Name);
        }

        [Fact]
        public void SettingsSoundSwitchTogglesAndIsKeptAfterRestart()
        {
            var folder = StartGameplay();
            Play.Tap("SettingsButton", 1f);
            Assert.True(Play.Shows("Sound: on"));
            Play.Tap("SoundSwitch");
            Assert.True(Play.Shows("Sound: off") && Play.Shows("Music: on"));
            Assert.False(Play.Resolve<SoundManager>().GetSoundGroupState(SoundGroup.Sfx));

            // Starting again on the same folder shows that the sound state is kept in the save,
            // with music still on.
            Play.Start(folder);
            Assert.False(Play.Resolve<SoundManager>().GetSoundGroupState(SoundGroup.Sfx));
            Assert.True(Play.Resolve<SoundManager>().GetSoundGroupState(SoundGroup.Music));
            Show(PopupId.Settings);
            Assert.True(Play.Shows("Sound: off"));
        }

        [Fact]
        public void SettingsLanguageButtonSwitchesTheTextsAndIsKept()
        {
            var folder = StartGameplay();
            Play.Tap("SettingsButton", 1f);
            Play.Tap("Language_ru");
            Assert.True(Play.Shows("ru (current)") && Play.Shows("en") && Play.Shows("Карьера"));
            Assert.Equal("ru", Play.Resolve<ILocalizationController>().CurrentLanguageCode);

            // After the restart the language stays Russian, and a newly opened popup shows its
            // text in Russian.
            Play.Start(folder);
            Assert.Equal("ru", Play.Resolve<ILocalizationController>().CurrentLanguageCode);
            Show(PopupId.NotEnoughEnergy, false);
            Assert.True(Play.Shows("Не хватает энергии"));
        }

        [Fact]
        public void ResetGameProgressAsksFirstAndStartsOverOnOk()
        {
            StartGameplay();
            Wallet.Money += 5000;
            Play.Tap("SettingsButton", 1f);
            Play.Tap("ResetGameProgressButton");
            var dialogs = (SystemDialogService)Play.Resolve<ISystemDialogService>();
            // Answer returns false for a button the dialog does not offer, and true once it
            // answers it.
            Assert.False(dialogs.Answer("Cancel"));
            Assert.True(dialogs.Answer("No"));
            // No keeps the progress: 100 + 5000 = 5100.
            Assert.Equal(5100, Wallet.Money);

            Play.Tap("ResetGameProgressButton");
            Assert.True(dialogs.Answer("OK"));
            // OK starts the game over, with 100 money and no character, back on the creation
            // screen.
            EngineHost.RunFor(3f);
            Assert.Equal(100, Wallet.Money);
            Assert.False(Play.Resolve<UserPersonalityService>().IsUserPersonCreated);
            Assert.NotNull(Display.Find("Male"));
        }

        [Fact]
        public void EnergyAdGivesAFifthOfTheMaximumThenCoolsDown()
        {
            StartGameplay();
            Wallet.Energy = 5;
            Play.Tap("EnergyView", 1f);
            Assert.True(IsOpen(PopupId.NotEnoughEnergy) && Display.Texts().Contains("Energy"));
            Play.Tap("AdsButton", 2f);
            // The ad adds a fifth of the maximum: with a maximum of 100, energy goes from 5 to 25.
            Assert.Equal(5 + Wallet.EnergyMaxValue / 5, Wallet.Energy);
            Assert.False(Play.Resolve<PopupManager>().IsAnyPopupsOpened);

            Play.Tap("EnergyView", 1f);
            // Once used, the ad is replaced by a countdown of just under ten minutes, and no ad
            // button is shown.
            Assert.True(Play.Shows("09:5"));
            Assert.Null(Display.Find("AdsButton"));
        }

        [Fact]
        public void HealthAndHappinessAdsRaiseTheirOwnCurrency()
        {
            StartGameplay();
            Wallet.Health = 10;
            Wallet.Happiness = 10;
            Show(PopupId.NotEnoughHealth);
            Play.Tap("AdsButton", 2f);
            Assert.True(Wallet.Health > 10);
            // The health ad raises only health and leaves happiness at 10.
            Assert.Equal(10, Wallet.Happiness);
            Show(PopupId.NotEnoughHappiness);
            Play.Tap("AdsButton", 2f);
            Assert.True(Wallet.Happiness > 10);
        }

        [Fact]
        public void RandomEventAppliesItsCurrencyChangeAndShowsIt()
        {
            StartGameplay();
            var money = Wallet.Money;
            var randomEvent = Play.Resolve<Settings>().RandomEventsSettings.RandomEvents.First(a => a.GlobalId == "SG2");
            // The container builds the event data from its type and its settings entry, much as
            // the game would build it.
            var data = Play.Resolve<Zenject.DiContainer>().Instantiate<StartGameRandomEventData>(new object[] { RandomEventType.StartGame, randomEvent });
            Show(PopupId.SimpleRandomEvent, data);
            // The money change of +10 is applied as soon as the popup shows, before any tap.
            Assert.Equal(money + 10, Wallet.Money);
            Assert.True(Play.Shows("+10") && Play.Shows(data.GetDescriptionText()));
            Play.Tap("OkButton");
            Assert.False(IsOpen(PopupId.SimpleRandomEvent));
        }
    }
}
