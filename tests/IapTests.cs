// In-app purchases of a player back after the tutorial (the start connects the store): prices, the
// unpaid store, receipt validation against the payments server stand-in, grants paid by test code only,
// restore, log upload.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Host;
using InAppPurchasing;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using UserData;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and disposes it afterwards, so every test gets its
    /// own port, its own log folder and its own server.
    /// </summary>
    public class IapTests : IDisposable
    {
        /// <summary>
        /// The port is picked once per instance and reused when a test starts the server again
        /// later.
        /// </summary>
        private readonly int _port = FreePort();
        /// <summary>
        /// The payments server writes uploaded logs into this folder, and the log test reads them
        /// back from here.
        /// </summary>
        private readonly string _logs = Path.Combine(Path.GetTempPath(), "lifesim-tests", "payments-" + Guid.NewGuid().ToString("N"));
        private PaymentsServer.PaymentsServer _server;
        /// <summary>
        /// Counts OnPurchaseCancel events from the controller of the current start; StartConnected
        /// subscribes the counter.
        /// </summary>
        private int _cancels;

        private static UserWalletService Wallet => Play.Resolve<UserWalletService>();
        /// <summary>
        /// The cast gives access to Pending, which holds the dialog waiting for an answer.
        /// </summary>
        private static SystemDialogService Dialogs => (SystemDialogService)Play.Resolve<ISystemDialogService>();

        /// <summary>
        /// _server stays null when a test starts with the server down and never brings it up, hence
        /// the null check.
        /// </summary>
        public void Dispose() => _server?.Dispose();

        private static int FreePort()
        {
            // Binding to port 0 makes the OS pick a free loopback port; the listener is stopped
            // again so the payments server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // The payments server (when up) answers on this machine.
        private void StartConnected(bool serverUp = true)
        {
            // When serverUp is false nothing listens on the port, so validation requests fail with
            // a network error.
            if (serverUp)
                _server = new PaymentsServer.PaymentsServer(_port, _logs);
            var folder = Play.NewSaveFolder();
            var url = "http://127.0.0.1:" + _port;
            UnityEngine.Random.InitState(1);
            // The first boot creates the character and marks the tutorial as done and saved; the
            // second boot on the same folder starts a returning player, and that is the start that
            // connects the store.
            Boot.Start(folder, url);
            EngineHost.RunFor(1f);
            StartTests.CreateCharacterAndPickCareer();
            Play.Resolve<User>().UserSessionInfo.TutorialCompleted = true;
            Play.Resolve<User>().Save();
            EngineHost.RunFor(1f);
            Boot.Start(folder, url);
            EngineHost.RunFor(4f);
            // The returning start opens popups such as the daily reward, and they are closed
            // before any test taps the shop.
            Play.ClosePopups();
            // The subscription is made after the second boot so that it counts cancels on the
            // controller resolved from that start.
            Play.Resolve<InAppController>().OnPurchaseCancel += () => _cancels++;
        }

        // The store reporting a Google Play purchase of product (the billing stand-in never does: test code only).
        private static PurchaseProcessingResult Report(InAppProduct product)
        {
            var store = (UnityStore)Play.Resolve<InAppController>().Store;
            var id = Play.Resolve<InAppDictionary>().GetObject(product).InAppId;
            // The product is looked up by its store id in the controller held in the store's
            // _controller field; First throws if the id is not among the products.
            var bought = ((IStoreController)Build.Get(store, "_controller")).products.all.First(a => a.definition.id == id);
            var json = JsonConvert.SerializeObject(new { orderId = "GPA.1", productId = id, purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), purchaseToken = "token" });
            // The receipt nests JSON inside JSON: the payload is a serialized object holding the
            // purchase json string and an empty signature.
            bought.receipt = JsonConvert.SerializeObject(new { Store = "GooglePlay", TransactionID = "GPA.1", Payload = JsonConvert.SerializeObject(new { json, signature = "" }) });
            // The tests expect Pending here, since validation with the server only finishes later.
            return store.ProcessPurchase(new PurchaseEventArgs(bought));
        }

        // Frames until the payments server has answered (real HTTP).
        private static void RunUntil(Func<bool> done)
        {
            // At most 100 rounds of 0.1 s game time, each with 20 ms of real sleep, so the
            // server's HTTP answer has real time to arrive; the assert fails the test if it never
            // comes.
            for (var i = 0; i < 100 && !done(); i++)
            {
                EngineHost.RunFor(0.1f);
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done());
        }

        private void OpenPetPremium()
        {
            Play.Tap("ShopButton", 1f);
            Play.Tap("PetTab", 1f);
            // After the pet tab, NextGood moves to the premium pet, which later tests check as
            // goods PP2.
            Play.Tap("NextGood", 1f);
        }

        [Fact]
        public void TheStartConnectsTheStoreAndTheButtonsShowItsPrices()
        {
            StartConnected();
            OpenPetPremium();
            Assert.True(Play.Shows("Maximum happiness +5") && Play.Shows("$2.99"));

            // Tapping the money view opens the NotEnoughMoney popup, where three packs each show
            // $0.99.
            Play.Tap("MoneyView", 1f);
            Assert.Equal(PopupId.NotEnoughMoney, Play.Resolve<PopupManager>().LastPopupId);
            Assert.Equal(3, Display.Texts().Count(a => a == "$0.99"));
        }

        [Fact]
        public void APurchaseShowsTheConnectingScreenThenTheUnpaidStoreCancelsIt()
        {
            StartConnected();
            OpenPetPremium();

            Assert.True(Display.Tap("BuyButton"));
            Assert.True(Play.Shows("Connecting to Google Play..."));
            // One second is enough for the store with no payment to cancel; the counter then reads
            // 1, and neither the goods nor the +5 happiness maximum is granted.
            EngineHost.RunFor(1f);

            Assert.False(Play.Shows("Connecting to Google Play..."));
            Assert.Equal(1, _cancels);
            Assert.False(Wallet.IsGoodsPurchased("PP2"));
            Assert.Equal(100, Wallet.HappinessMaxValue);
            Assert.True(Play.Shows("$2.99"));
        }

        [Fact]
        public void WithoutInternetAPurchaseOnlySaysSo()
        {
            StartConnected();
            Play.Tap("MoneyView", 1f);
            // Reachability is a static setting, so the finally block restores it for the tests
            // that run after this one.
            Application.internetReachability = NetworkReachability.NotReachable;
            try
            {
                Assert.True(Display.Tap("MoneyPack1"));
                Assert.False(Play.Shows("Connecting"));
                Assert.Equal("No internet connection. Purchases are not available.", Dialogs.Pending.Message);
            }
            finally
            {
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        [Fact]
        public void AReportedPurchaseIsValidatedAndTheUnpaidAnswerEndsItWithoutAGrant()
        {
            StartConnected();
            var bodies = new List<string>();
            // The server answers on another thread, so request bodies are gathered under a lock;
            // the answer false marks the purchase as unpaid.
            _server.ValidationAnswer = body => { lock (bodies) bodies.Add(body); return "false"; };

            Assert.Equal(PurchaseProcessingResult.Pending, Report(InAppProduct.money_pack1));
            RunUntil(() => _cancels == 1);

            // Single also checks that exactly one validation request was sent.
            Assert.Contains("\"platform\":\"android\"", bodies.Single());
            Assert.Contains("purchaseToken", bodies.Single());
            // An unpaid answer drops the purchase from the queue and leaves money at 100.
            Assert.False(IAPValidationManager.Instance.HasPendingItems);
            Assert.Equal(100, Wallet.Money);
        }

        [Fact]
        public void ANetworkErrorKeepsThePurchaseQueuedForTheNextTry()
        {
            StartConnected(serverUp: false);
            Report(InAppProduct.money_pack1);
            // With no server running, the validation request fails and the purchase stays queued.
            RunUntil(() => IAPValidationManager.Instance.HasPendingItems);
            // The 20 s re-check pings the server first: while it is down, the purchase waits.
            EngineHost.RunFor(25f);
            Assert.True(IAPValidationManager.Instance.HasPendingItems);
            Assert.Equal((100, 0), (Wallet.Money, _cancels));

            // The new server binds the same port, so the queued purchase reaches it at the next
            // re-check, which comes within the following 20 s.
            _server = new PaymentsServer.PaymentsServer(_port, _logs) { ValidationAnswer = body => "true" };
            EngineHost.RunFor(20f);

            // money_pack1 adds 10000, so money goes from 100 to 10100, the value the money view
            // shows.
            RunUntil(() => Wallet.Money == 100 + 10000);
            Assert.False(IAPValidationManager.Instance.HasPendingItems);
            EngineHost.RunFor(2f);
            Assert.True(Play.Shows("Money 10100 $"));
        }

        [Fact]
        public void PaidPremiumGoodsTurnTheirBonusesOn()
        {
            StartConnected();
            _server.ValidationAnswer = body => "true";
            Analytics.AnalyticsBackend.LoggedEvents.Clear();

            // All four purchases are reported one after another before any answer arrives.
            foreach (var product in new[] { InAppProduct.PremiumTransport1, InAppProduct.PremiumHouse1, InAppProduct.PremiumClothes1, InAppProduct.PremiumPet1_2 })
                Report(product);

            // The wait is on PP2, the last product reported, and the other three grants are
            // checked after it.
            RunUntil(() => Wallet.IsGoodsPurchased("PP2"));
            Assert.True(new[] { "TP1", "HP1", "CP1" }.All(Wallet.IsGoodsPurchased));
            // Each maximum rises from 100 to 105, matching the +5 shown on the premium pet.
            Assert.Equal((105, 105), (Wallet.EnergyMaxValue, Wallet.HappinessMaxValue));
            Assert.Equal(0.95, Wallet.EnergyRestoreRate, 3);
            Assert.Equal(0.03, Wallet.ShopGoodsSaleValue, 3);
            // the first purchase, with no full-version popup shown before it
            Assert.Contains(Analytics.AnalyticsBackend.LoggedEvents, e => e.Parameters != null && e.Parameters.SequenceEqual(new[] { "Number_FV_popup_to_buy_(N)", "0" }));
            EngineHost.RunFor(0.5f);
            // The current energy stays at 100 while the maximum shown rises to 105.
            Assert.True(Play.Shows("Energy 100/105"));
            Play.ClosePopups();
            OpenPetPremium();
            // A premium good already bought no longer shows its price.
            Assert.False(Play.Shows("$2.99"));
        }

        [Fact]
        public void APaidSubscriptionBecomesActiveAndHidesDisabledOnSubscriptionObjects()
        {
            StartConnected();
            _server.ValidationAnswer = body => "true";
            var offer = SubscriptionOffer();
            // Before the subscription the offer object stays active.
            Assert.True(offer.activeSelf);

            Report(InAppProduct.Subscription);

            RunUntil(() => Play.Resolve<InAppDictionary>().IsAnySubscriptionActive());
            Assert.False(offer.activeSelf);
            // The offer that already existed is turned off, and one made afterwards turns itself
            // off when enabled.
            Assert.False(SubscriptionOffer().activeSelf);
        }

        // An object that a prefab would carry with DisabledOnSubscription (e.g. an offer to subscribe).
        private static GameObject SubscriptionOffer()
        {
            // The object is kept inactive while the container injects it, so the component is
            // enabled only once its dependencies are set; Unity does not enable components on an
            // inactive object.
            var go = new GameObject("SubscriptionOffer");
            go.SetActive(false);
            go.AddComponent<DisabledOnSubscription>();
            Play.Resolve<Zenject.DiContainer>().InjectGameObject(go);
            go.SetActive(true);
            return go;
        }

        [Fact]
        public void RestorePurchasesIsHiddenAndRestoresNothing()
        {
            StartConnected();
            Play.Tap("SettingsButton", 1f);
            Assert.NotNull(Display.Find("SendLogsButton"));
            Assert.Null(Display.Find("RestorePurchasesButton"));

            // The restore is called directly because no button exists for it, and it shows no
            // dialog and changes neither money nor max energy.
            Play.Resolve<InAppController>().RestorePurchases();
            EngineHost.RunFor(1f);
            Assert.Null(Dialogs.Pending);
            Assert.Equal((100, 100), (Wallet.Money, Wallet.EnergyMaxValue));
        }

        [Fact]
        public void SendLogsUploadsTheLogToThePaymentsServer()
        {
            StartConnected();
            var uploaded = new List<string>();
            // Substring(23) cuts off the prefix "[LogManager] uploaded: ", which is 23 characters
            // long, leaving only the uploaded file name.
            Application.LogCallback hear = (text, trace, type) => { if (text.StartsWith("[LogManager] uploaded: ")) uploaded.Add(text.Substring(23)); };
            // logMessageReceived is a static event, so the finally block unsubscribes the handler
            // to keep later tests from feeding the list.
            Application.logMessageReceived += hear;
            try
            {
                Play.Tap("SettingsButton", 1f);
                Play.Tap("SendLogsButton");
                RunUntil(() => uploaded.Count == 1);
                // The file name ends in an 8-digit date and a 6-digit time, followed by .log.
                Assert.Matches(@"^com\.example\.lifesim_\d{8}_\d{6}\.log$", uploaded[0]);
                Assert.True(File.Exists(Path.Combine(_logs, uploaded[0])));

                Play.Tap("SendLogsButton");
                RunUntil(() => uploaded.Count == 2);
                // The second upload contains the log line of the first, so every upload carries
                // the log written before it.
                Assert.Contains("[LogManager] uploaded: " + uploaded[0], File.ReadAllText(Path.Combine(_logs, uploaded[1])));
            }
            finally
            {
                Application.logMessageReceived -= hear;
            }
        }
    }
}
