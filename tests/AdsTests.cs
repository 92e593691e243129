// Ads and consent, analytics and Facebook sign-in, run from the start as a player would.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Advertisment;
using AppodealAds.Unity.Api;
using Facebook.Unity;
using Host;
using UnityEngine;
using UserData;
using Xunit;

namespace Tests
{
    public class AdsTests
    {
        private static string StartGameplay()
        {
            var folder = Play.Start();
            StartTests.CreateCharacterAndPickCareer();
            Play.PastTutorial();
            return folder;
        }

        // A fresh device in a region where consent is asked.
        private static CultureInfo StartIn(string culture, out string folder)
        {
            var old = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            CultureInfo.CurrentCulture.ClearCachedData();
            folder = Play.Start();
            return old;
        }

        private static void Restore(CultureInfo culture)
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentCulture.ClearCachedData();
        }

        private static UserWalletService Wallet => Play.Resolve<UserWalletService>();

        // Germany is in AskForConsent's list: the first start asks, the answer is kept, the ads start with it.
        [Fact]
        public void ConsentIsAskedFirstWhereNeededThenCharacterCreation()
        {
            var culture = StartIn("de-DE", out var folder);
            try
            {
                Assert.True(Play.Shows("Appodeal Ask For Consent"));
                Assert.Null(Display.Find("Male"));
                Assert.False(Appodeal.IsInitialized);

                Play.Tap("AgreeButton");
                Play.Tap("AgreeContinueButton", 1f);

                var consent = Play.Resolve<IAskForConsent>();
                Assert.True(consent.ConsentExists && consent.ConsentResult);
                Assert.True(Appodeal.IsInitialized && Appodeal.HasConsent);
                Assert.NotNull(Display.Find("Male"));

                Play.Start(folder);
                Assert.False(Play.Shows("Appodeal Ask For Consent"));
                Assert.NotNull(Display.Find("Male"));
            }
            finally
            {
                Restore(culture);
            }
        }

        // Closing without a choice reports "disagree": it is saved, ads start without consent.
        [Fact]
        public void ClosingTheConsentWithoutAChoiceSavesDisagree()
        {
            var culture = StartIn("fr-FR", out _);
            try
            {
                EngineHost.RunFor(4f);
                Play.Tap("ConsentCloseButton", 1f);

                var consent = Play.Resolve<IAskForConsent>();
                Assert.True(consent.ConsentExists);
                Assert.False(consent.ConsentResult);
                Assert.True(Appodeal.IsInitialized);
                Assert.False(Appodeal.HasConsent);
                Assert.NotNull(Display.Find("Male"));
            }
            finally
            {
                Restore(culture);
            }
        }

        // The gameplay money ad: 500 with no salary, sound off while the ad shows, then a cooldown hides the button.
        [Fact]
        public void GameplayMoneyAdPaysThenWaitsItsCooldown()
        {
            StartGameplay();
            var volumeDuringAd = -1f;
            Play.Resolve<AdvertismentController>().OnShowed += ad => volumeDuringAd = AudioListener.volume;
            Assert.Equal(0, Play.Resolve<UserWorkService>().CurrentSalary);
            var money = Wallet.Money;

            Play.Tap("MoneyAdsButton", 2f);

            Assert.Equal(money + 500, Wallet.Money);
            Assert.Equal(0f, volumeDuringAd);
            Assert.Equal(1f, AudioListener.volume);
            Assert.Null(Display.Find("MoneyAdsButton"));
        }

        // Tutorial completion, a bought good, a career level, the age and a gym game's loss and win reach the Facebook log.
        [Fact]
        public void GameEventsReachTheFacebookLog()
        {
            FB.LoggedEvents.Clear();
            StartGameplay();
            Wallet.Money = 200;
            Play.Tap("ShopButton");
            Play.Tap("BuyButton");
            // the two career tasks with C1 bought make level 2; 360 energy spent make a year
            Play.Resolve<UserActivitiesService>().CompleteCurrentAction(UserActivityType.StartUp);
            Play.Resolve<UserActivitiesService>().CompleteCurrentAction(UserActivityType.StartUp);
            for (var i = 0; i < 4; i++)
            {
                Wallet.Energy = Wallet.EnergyMaxValue;
                Wallet.Energy -= 90;
            }
            GymKaraokeTests.Enter(LevelId.Gym, tutorialDone: true);
            Play.Tap("Difficulty1", 10f); // no lift: the misses lose
            Play.Tap("RestartButton", 1f);
            GymKaraokeTests.Pick("Difficulty1");
            GymKaraokeTests.WinGym();

            var logged = FB.LoggedEvents.Select(e => e.Name + (e.Parameters == null ? "" : "=" + string.Join(",", e.Parameters.Values)));
            Assert.Superset(new HashSet<string> { "fb_mobile_tutorial_completion", "BuyItem=C1", "StartUp=2", "Age=19",
                "PlayMinigame=Gym", "LoseMinigame=Gym", "WinMinigame=Gym" }, logged.ToHashSet());
        }

        // The base events sender reports the first full-screen ad (with its time bucket) once, and after a quit the play time.
        [Fact]
        public void FirstFullScreenAdReachesTheAnalyticsServiceOnce()
        {
            var folder = StartGameplay();
            Analytics.AnalyticsBackend.LoggedEvents.Clear();

            Play.Tap("MoneyAdsButton", 2f);
            Play.Resolve<AdvertismentController>().ShowForced(AdType.Interstitial);
            EngineHost.RunFor(1f);

            var reported = Assert.Single(Analytics.AnalyticsBackend.LoggedEvents);
            Assert.Equal(new List<string> { "Time_to_1st_fullscreen_ads_(min)", "0-1" }, reported.Parameters);

            EngineHost.SendQuit();
            Play.Start(folder);
            Assert.Equal(new List<string> { "Live_time_(min)", "0-1" }, Analytics.AnalyticsBackend.LoggedEvents.Last().Parameters);
        }

        // The settings' Facebook button logs in (the first login pays 1000, once) and out; its sprite follows.
        [Fact]
        public void FacebookLoginFromSettingsPaysOnceAndLogsOut()
        {
            StartGameplay();
            Play.Tap("SettingsButton", 1f);
            var sprite = (tk2dBaseSprite)Build.Get(Object.FindObjectsOfType<Facebook.FacebookAuthorizationButton>().First(), "_bgSprite");
            var money = Wallet.Money;

            Play.Tap("FacebookButton", 1f);
            Assert.True(FB.IsLoggedIn);
            Assert.Equal(money + 1000, Wallet.Money);
            Assert.NotEqual(Color.white, sprite.color);

            Play.Tap("FacebookButton", 1f);
            Assert.True(((SystemDialogService)Play.Resolve<ISystemDialogService>()).Answer("Log out"));
            EngineHost.RunFor(0.5f);
            Assert.False(FB.IsLoggedIn);
            Assert.Equal(Color.white, sprite.color);

            Play.Tap("FacebookButton", 1f);
            Assert.True(FB.IsLoggedIn);
            Assert.Equal(money + 1000, Wallet.Money);
        }
    }
}
