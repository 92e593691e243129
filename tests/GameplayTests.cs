// The Gameplay scene from the first start: world and top bar, the tutorial's start, the screens and
// their action panels, the shop, the map.
using Character;
using Gameplay;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UserData;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests the Gameplay scene right after character creation: the default wallet and world, the
    /// tutorial's first steps, each screen button, fast work, career tasks, the shop and the map
    /// with its mini-game entries. StartGameplay creates the character with a chosen career, checks
    /// that the Gameplay scene is active and, unless told otherwise, moves past the tutorial. The
    /// tests then check wallet values against the start of 100 money and 100 energy, shown texts,
    /// popup ids and the active scene.
    /// </summary>
    public class GameplayTests
    {
        private static UserWalletService Wallet => Play.Resolve<UserWalletService>();

        private static void StartGameplay(string career = "StartUp", bool pastTutorial = true)
        {
            Play.Start();
            StartTests.CreateCharacterAndPickCareer(career);
            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
            // The tutorial tests stop here so the tutorial runs from its first step.
            if (!pastTutorial)
                return;
            Play.PastTutorial();
        }

        [Fact]
        public void GameplayShowsTheCharacterTheHouseAndTheDefaultWallet()
        {
            StartGameplay(pastTutorial: false);

            foreach (var text in new[] { "Money 100 $", "Energy 100/100", "Health 50/100", "Happiness 20/100", "18 years 0 months", "Alex" })
                Assert.True(Play.Shows(text), text);
            var world = Object.FindObjectOfType<GameplayWorld>();
            // A new player lives in the house H0.
            Assert.Equal("H0", world.CurrentHouse.ShopGood.Id);
            Assert.NotNull(world.transform.Find("Characters/Character").GetComponent<CharacterLoader>());
        }

        [Fact]
        public void TheTutorialStartsWithItsTextThenLeadsToThePickedCareersFirstTask()
        {
            StartGameplay("Politics", false);
            var tutorial = Play.Resolve<Tutorial.TutorialController>();

            Assert.True(Play.Shows("Welcome! You have chosen politics."));
            EngineHost.RunFor(4f);
            // The opening text moves on by itself: after 4 s the tutorial is at step 2.
            Assert.Equal(2, tutorial.CurrentTutorialStep);
            Play.Tap("CareerButton", 1f);

            Assert.Equal(3, tutorial.CurrentTutorialStep);
            Assert.True(Play.Shows("Read the newspapers"));
            EngineHost.RunFor(4f);
            Play.Tap("TutorialShadow");
            Assert.Equal(4, tutorial.CurrentTutorialStep);
            Play.Tap("P1_1");
            // The first politics task moves the tutorial to step 5 and costs 3 energy, 100 to 97.
            Assert.Equal((5, 97), (tutorial.CurrentTutorialStep, Wallet.Energy));
        }

        [Fact]
        public void TheButtonsOpenTheirScreensAndCloseHidesThem()
        {
            StartGameplay();

            // Each button must show its screen's text, and Close must hide it again.
            foreach (var (button, text) in new[] { ("RelationsButton", "Go to a party"), ("WorkButton", "Hand out flyers"), ("ShopButton", "Casual"),
                         ("AchievementsButton", "Earn 500 $"), ("HealthButton", "Morning run"), ("HappinessButton", "Walk in the park"), ("MapButton", "Casino") })
            {
                Play.Tap(button, 1f);
                Assert.True(Play.Shows(text), button);
                Play.Tap("Close");
                Assert.False(Play.Shows(text), button);
            }
            Play.Tap("WorkButton");
            // The politics tab of the work screen lists the first politics job.
            Play.Tap("PoliticsWorkTab");
            Assert.True(Play.Shows("Assistant to a city councillor"));
        }

        [Fact]
        public void AFastWorkTapSpendsEnergyAndPays()
        {
            StartGameplay();
            Play.Tap("WorkButton");

            Play.Tap("FW2", 1.5f);

            // FW2 costs 2 energy and pays 15: 100 becomes 98 and 100 becomes 115.
            Assert.Equal((98, 115), (Wallet.Energy, Wallet.Money));
            Assert.True(Play.Shows("Money 115 $"));
            Assert.True(Play.Shows("Energy 98/100"));
        }

        [Fact]
        public void ACareerTaskOpensTheNextOneWhenItsClicksAreDone()
        {
            StartGameplay();
            Play.Tap("CareerButton");

            Assert.Null(Display.Find("P1_2"));

            for (var i = 0; i < 3; i++)
                Play.Tap("P1_1");

            // Three clicks at 3 energy each finish P1_1, 100 - 9 = 91, and P1_2 takes its place.
            Assert.Equal(91, Wallet.Energy);
            Assert.Null(Display.Find("P1_1"));
            Assert.NotNull(Display.Find("P1_2"));
        }

        [Fact]
        public void TheShopSellsWhenTheMoneyIsEnoughElseOffersMoney()
        {
            StartGameplay();
            Play.Tap("ShopButton");

            Play.Tap("BuyButton");
            Assert.Equal(PopupId.NotEnoughMoney, Play.Resolve<PopupManager>().LastPopupId);
            // At 100 money the C1 purchase fails and opens the not-enough-money popup instead.
            Assert.False(Wallet.IsGoodsPurchased("C1"));
            Play.Resolve<PopupManager>().ClosePopup();
            EngineHost.RunFor(1f);

            Wallet.Money = 200;
            var bought = Play.Resolve<GameSettings.AchivementsService>().GetAchivementSaves(AchivementId.CountPurchasedClothes).Counter;
            Play.Tap("BuyButton");
            Assert.True(Wallet.IsGoodsPurchased("C1"));
            Assert.Equal(bought + 1, Play.Resolve<GameSettings.AchivementsService>().GetAchivementSaves(AchivementId.CountPurchasedClothes).Counter);
            // C1 costs 150, so 200 leaves 50; the good is equipped, the purchase counter rises and
            // the shop closes behind the congratulations popup.
            Assert.Equal(50, Wallet.Money);
            Assert.Equal("C1", Play.Resolve<UserEquipmentService>().ClothesId);
            Assert.Equal(PopupId.ShopCongratulations, Play.Resolve<PopupManager>().LastPopupId);
            Assert.Null(Object.FindObjectOfType<ScreenShop>());
        }

        [Fact]
        public void TheMapShowsItsBuildingsAndTheGymOpensOnlyWithSessionsLeft()
        {
            StartGameplay();
            Play.Tap("MapButton");
            foreach (var building in new[] { "Gym", "Karaoke", "Stock exchange", "Casino", "Barbershop", "Plastic surgery" })
                Assert.True(Play.Shows(building), building);

            var miniGames = Play.Resolve<MiniGamesService>();
            // Three started games use up the gym's sessions, so the gym button opens the closed
            // popup and the scene does not change.
            for (var i = 0; i < 3; i++)
                miniGames.StartGame(MiniGameId.gym);
            Play.Tap("GymButton");
            Assert.Equal(PopupId.MiniGameClosed, Play.Resolve<PopupManager>().LastPopupId);
            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);

            // Restoring one session lets the gym scene load.
            miniGames.RestoreGame(MiniGameId.gym, 1);
            Play.Resolve<PopupManager>().ClosePopup();
            EngineHost.RunFor(1f);
            Play.Tap("GymButton", 3f);
            Assert.Equal("Gym", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ComingBackFromAMiniGameOpensTheMap()
        {
            StartGameplay();
            // Marks the karaoke tutorial as seen, so the scene opens without it.
            PlayerPrefs.SetInt("KARAOKE_FIRST_START", 0);
            Play.Tap("MapButton");
            Play.Tap("KaraokeButton", 3f);
            Assert.Equal("Karaoke", SceneManager.GetActiveScene().name);

            // the first press closes the difficulty popup, the second leaves
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFor(1f);
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFor(4f);

            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
            Assert.True(Object.FindObjectOfType<MapScreenPage>() != null);
        }
    }
}
