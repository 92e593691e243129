// Daily life from the start, past the tutorial: energy coming back, no unasked popup at low energy, locked actions,
// achievements' rewards, the popup queue and the back key, the visit-casino counter, a requirement's "go", equipping.
using Gameplay;
using GameSettings;
using Host;
using UnityEngine;
using UserData;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests daily play after character creation, career choice and the tutorial: energy restored
    /// over time, locked and open actions, achievement rewards, queued popups, career random
    /// events, the visit-casino counter and equipping owned goods. Every test starts through
    /// StartGameplay and then drives the game with taps and service calls. Each test checks wallet
    /// values, popup state or shown text. Wallet and popup manager are resolved on every read, so
    /// values taken into locals are snapshots.
    /// </summary>
    public class DailyLifeTests
    {
        private static UserWalletService Wallet => Play.Resolve<UserWalletService>();
        private static PopupManager Popups => Play.Resolve<PopupManager>();

        private static void StartGameplay()
        {
            Play.Start();
            StartTests.CreateCharacterAndPickCareer();
            Play.PastTutorial();
        }

        [Fact]
        public void EnergyComesBackWithTimeWhilePlayingAndAfterAPause()
        {
            StartGameplay();
            Wallet.Energy = 90;
            EngineHost.RunFor(1f);
            // At 90 energy the bar reads 90/100 and the restore countdown text starting with
            // "02:2" is shown.
            Assert.True(Play.Shows("Energy 90/100") && Play.Shows("02:2"));

            EngineHost.RunFor(150f);
            // Just over 150 s of play gives back one point, 90 to 91.
            Assert.Equal(91, Wallet.Energy);

            EngineHost.Pause(300f);
            EngineHost.RunFor(0.5f);
            // Time spent paused is counted on resume: 300 s brings two more points, 91 to 93.
            Assert.Equal(93, Wallet.Energy);
            Assert.True(Play.Shows("Energy 93/100"));
        }

        [Fact]
        public void LowEnergyOpensNoPopupUntilTheActionIsTapped()
        {
            StartGameplay();
            Wallet.Energy = 1;
            EngineHost.RunFor(1.5f);
            Play.Tap("CareerButton", 1f);
            // Opening the career screen at 1 energy must not raise the energy popup by itself.
            Assert.False(Popups.IsAnyPopupsOpened);

            Play.Tap("P1_1");
            Assert.True(Popups.IsAnyPopupsOpened);
            Assert.Equal(PopupId.NotEnoughEnergy, Popups.LastPopupId);
            // The refused action takes neither energy nor money: the wallet stays at 1 energy and
            // 100 money.
            Assert.Equal((1, 100), (Wallet.Energy, Wallet.Money));
        }

        [Fact]
        public void ActionsAboveTheAgeShowLockedAndTheOpenOnePays()
        {
            StartGameplay();
            Play.Tap("HappinessButton", 1f);

            Assert.True(Play.Shows("Opens at age 20") && Play.Shows("Opens at age 25"));
            // HA2 is locked by age, so its available-state child is inactive.
            Assert.False(Display.Find("HA2").transform.Find("availableState").gameObject.activeSelf);
            var (happiness, money) = (Wallet.Happiness, Wallet.Money);
            Play.Tap("HA2", 1.5f);
            // Tapping the locked action changes nothing.
            Assert.Equal((happiness, money), (Wallet.Happiness, Wallet.Money));
            Play.Tap("HA1", 1.5f);
            // The open action HA1 adds 10 happiness and costs 2.
            Assert.Equal((happiness + 10, money - 2), (Wallet.Happiness, Wallet.Money));
        }

        [Fact]
        public void AReadyAchievementRewardIsTakenForMoneyOnce()
        {
            StartGameplay();
            // The extra 500 makes the first money-earned step ready to claim.
            Wallet.Money += 500;
            var money = Wallet.Money;
            Play.Tap("AchievementsButton", 1f);

            Play.Tap("MoneyEarned");
            Assert.Equal(money + 100, Wallet.Money);
            // Claiming pays 100 and marks step 1 as received.
            Assert.True(Play.Resolve<AchivementsService>().IsAchivementStepRewardReceived(AchivementId.MoneyEarned, 1));
        }

        [Fact]
        public void QueuedPopupsShowOneAtATimeAndTheBackKeyClosesTheTopOne()
        {
            StartGameplay();
            // The shop stays open beneath the popups, which the last assertion checks.
            Play.Tap("ShopButton");
            var scene = Object.FindObjectOfType<GameplaySceneController>();
            scene.AddPopupToQueue(PopupId.NotEnoughMoney);
            scene.AddPopupToQueue(PopupId.NotEnoughEnergy);
            EngineHost.RunFor(1f);
            // Of the two queued popups only the first shows; the second waits in the queue.
            Assert.Equal(PopupId.NotEnoughMoney, Popups.LastPopupId);

            // Escape closes the top popup, and the next one in the queue then appears.
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFor(1f);
            Assert.Equal(PopupId.NotEnoughEnergy, Popups.LastPopupId);
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFor(1f);
            Assert.False(Popups.IsAnyPopupsOpened);
            Assert.NotNull(Object.FindObjectOfType<ScreenShop>());
        }

        [Fact]
        public void ACareerActionsRandomEventComesOnceAtItsClickAndCompletesTheAction()
        {
            StartGameplay();
            var activities = Play.Resolve<UserActivitiesService>();
            Play.Tap("CareerButton", 1f);
            // Completes P1_1 and P1_2 through the service without tapping.
            activities.CompleteCurrentAction(UserActivityType.Politics);
            activities.CompleteCurrentAction(UserActivityType.Politics);
            // the requirement P1_3 is next: a completing event leaves it to its good
            activities.CompleteCurrentAction(UserActivityType.Politics);
            // P1_3 needs a good, so completing the current action leaves it open until the clothes
            // are bought.
            Assert.False(activities.IsActionCompleted(UserActivityType.Politics, "P1_3"));
            Wallet.PurchasingGoods(ShopGoodsType.Clothes, "C1");
            EngineHost.RunFor(1f);
            Play.ClosePopups();
            Play.Tap("CareerButton", 1f);
            // Taps P2_1 up to four times until a popup opens, because the event does not come on
            // every click.
            for (var i = 0; i < 4 && !Popups.IsAnyPopupsOpened; i++)
                Play.Tap("P2_1", 1f);
            Assert.Equal(PopupId.SimpleRandomEvent, Popups.LastPopupId);
            Assert.True(Play.Shows("A helpful contact did the work for you."));
            Play.Tap("OkButton", 1f);
            // Confirming the event completes P2_1 and leaves no popup behind.
            Assert.True(activities.IsActionCompleted(UserActivityType.Politics, "P2_1"));
            Assert.False(Popups.IsAnyPopupsOpened);

            // at the top level with its last action done, an event has nothing left to complete or reset
            activities.SetLevel(UserActivityType.Politics, 14);
            activities.CompleteCurrentAction(UserActivityType.Politics);
            activities.CompleteCurrentAction(UserActivityType.Politics);
            activities.ResetCurrentAction(UserActivityType.Politics);
            Assert.True(activities.IsActionCompleted(UserActivityType.Politics, "P14_1"));
            // Opening the career screen again has no assertion; the test only needs it to run
            // without throwing in this state.
            Play.Tap("CareerButton", 1f);
        }

        [Fact]
        public void TheVisitCasinoCounterQueuesItsPopupAtZero()
        {
            StartGameplay();
            Play.Resolve<UserSessionInfoService>().VisitCasinoPopupCounter = 2;
            Play.Tap("WorkButton");

            // The counter starts at 2; the first fast work only lowers it.
            Play.Tap("FW2", 1.5f);
            Assert.False(Popups.IsAnyPopupsOpened);
            Play.Tap("FW2", 1.5f);
            // The second fast work takes it to 0 and raises the visit-casino popup.
            Assert.Equal(PopupId.VisitCasino, Popups.LastPopupId);
            Assert.Equal(0, Play.Resolve<UserSessionInfoService>().VisitCasinoPopupCounter);
        }

        [Fact]
        public void ARequirementActionsGoLandsOnTheNeededGoodOrTheRelations()
        {
            StartGameplay();
            Play.Tap("CareerButton", 1f);
            // Three taps each complete P1_1 and P1_2, which opens the requirement action P1_3.
            foreach (var action in new[] { "P1_1", "P1_1", "P1_1", "P1_2", "P1_2", "P1_2" })
                Play.Tap(action, 1f);

            Play.Tap("P1_3", 1f);
            // Going from P1_3 scrolls the shop to the needed clothes C1.
            Assert.Equal("C1", Object.FindObjectOfType<ShopScroll>().CurrentPanel.ShopGood.Id);
            Assert.True(Play.Shows("Casual"));

            var relations = Play.Resolve<Settings>().PoliticsUserActivityActionsList.Actions[2].Actions[1];
            // The cast throws if that settings entry is not a requirement action, so this relies
            // on the politics settings' layout.
            Object.FindObjectOfType<GameplaySceneController>().ShowRequirementScreen((RequirementAction)relations);
            EngineHost.RunFor(1f);
            Assert.True(Play.Shows("Go to a party"));
        }

        [Fact]
        public void AnOwnedGoodIsEquippedAgainAndPartnerModeDressesThePartner()
        {
            StartGameplay();
            // Two completed relations actions open the partner-creation flow that the taps below
            // fill in.
            Play.Resolve<UserActivitiesService>().CompleteCurrentAction(UserActivityType.Relations);
            Play.Resolve<UserActivitiesService>().CompleteCurrentAction(UserActivityType.Relations);
            EngineHost.RunFor(1f);
            Play.Tap("Female");
            Play.Tap("NameInput");
            Play.Type("Anna");
            Play.Tap("SexNextButton");
            Play.Tap("PresetsNextButton");
            Play.Tap("LookDoneButton", 1f);
            Wallet.PurchasingGoods(ShopGoodsType.Clothes, "C1");
            Wallet.PurchasingGoods(ShopGoodsType.Clothes, "C2");
            // Both purchases may queue popups, so they are closed one by one with a second of play
            // each.
            while (Popups.IsAnyPopupsOpened)
            {
                Popups.ClosePopup();
                EngineHost.RunFor(1f);
            }
            var equipment = Play.Resolve<UserEquipmentService>();
            // The last good bought is the one equipped.
            Assert.Equal("C2", equipment.ClothesId);
            var money = Wallet.Money;

            Play.Tap("ShopButton", 1f);
            var scroll = Object.FindObjectOfType<ShopScroll>();
            while (scroll.CurrentPanel.ShopGood.Id != "C1")
                Play.Tap("PrevGood", 1f);
            Play.Tap("BuyButton");
            // Buying a good already owned equips it again without charging.
            Assert.Equal(("C1", money), (equipment.ClothesId, Wallet.Money));

            Play.Tap("PartnerModeButton");
            Play.Tap("BuyButton");
            // In partner mode the same button dresses the partner, leaves the player's clothes as
            // they are and charges nothing.
            Assert.Equal(("C1", "C1", money), (equipment.PartnerClothesId, equipment.ClothesId, Wallet.Money));
        }
    }
}
