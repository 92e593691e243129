// The Exchange, Roulette and Slots mini-games played from the Host's start, and the casino sessions,
// forced ads and first-run tutorial they share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameSettings;
using Host;
using MiniGames.Exchange;
using MiniGames.Slots;
using TMPro;
using UnityEngine;
using UserData;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the Exchange, Roulette and Slots mini-games through taps, touches and frame runs of
    /// the shared host, then checks money, popups, levels and on-screen text. Most tests enter a
    /// game through Enter, which loads the level, marks the first-run tutorials as seen unless
    /// asked otherwise, and fails early if the load did not finish. Money is read fresh from the
    /// wallet service, so each check compares a snapshot taken before an action with a read after
    /// it. Some checks reach private fields through Build.Get to learn what the game drew, such as
    /// the exchange chart and the reels' symbols. The session and forced-ad tests lean on counters
    /// that all three casino games update together.
    /// </summary>
    public class CasinoTests
    {
        /// <summary>
        /// The wallet is resolved on every read, so a local copy is a snapshot and the property is
        /// the live value.
        /// </summary>
        private static int Money => Play.Resolve<UserWalletService>().Money;

        // The mini-games' first-run tutorials as seen by an earlier run.
        private static void TutorialsSeen()
        {
            // Writes 0 under each first-start key; the slots tutorial test skips this step and
            // lets the game's saved state alone decide whether tips appear.
            foreach (var key in new[] { "EXCHANGE_FIRST_START", "ROULETE_FIRST_START", "SLOTS_FIRST_START" })
                PlayerPrefs.SetInt(key, 0);
        }

        // Loads a mini-game (the way the map does); unless asked for, its tutorial counts as seen.
        private static void Enter(LevelId level, bool tutorial = false)
        {
            if (!tutorial)
                TutorialsSeen();
            // The 1.5 s run gives the load time to finish, and the assertion makes any test that
            // enters a game stop here if the level did not change.
            Play.Resolve<LevelChanger>().StartLoadLevel(level, true);
            EngineHost.RunFor(1.5f);
            Assert.Equal(level, Play.Resolve<LevelChanger>().CurrentLevel);
        }

        /// <summary>
        /// GameObject.Find returns null for a missing name, so an absent object fails with an
        /// exception rather than an assertion message.
        /// </summary>
        private static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshPro>().text;

        private static void SwipeUp()
        {
            // Each touch phase gets its own frame so the game sees began, moved and ended
            // separately; the finger goes from y 300 to y 900, which is upward in Unity screen
            // coordinates.
            EngineHost.Touch(new Vector2(540, 300), TouchPhase.Began);
            EngineHost.Frame();
            EngineHost.Touch(new Vector2(540, 900), TouchPhase.Moved);
            EngineHost.Frame();
            EngineHost.Touch(new Vector2(540, 900), TouchPhase.Ended);
            EngineHost.Frame();
        }

        private static void SpinSlots(string bet = "Bet10")
        {
            Play.Tap(bet);
            // The 3 s wait after the spin lets the reels and the payout finish before the caller
            // goes on.
            Play.Tap("SpinButton", 3f);
        }

        [Fact]
        public void CasinoDoorOpensRouletteAndSlotsFromTheVisitPopupAndTheMap()
        {
            Play.Start();
            TutorialsSeen();
            StartTests.CreateCharacterAndPickCareer();
            Play.PastTutorial();
            // The popup is opened directly, so the test does not depend on the counter that queues
            // it during play.
            Play.Resolve<PopupManager>().ShowPopup(PopupId.VisitCasino);
            EngineHost.RunFor(0.5f);
            Play.Tap("VisitCasinoButton", 1f);
            Assert.Equal(PopupId.Casino, Play.Resolve<PopupManager>().LastPopupId);
            Play.Tap("RouletteButton", 2f);
            Assert.Equal(LevelId.Roulette, Play.Resolve<LevelChanger>().CurrentLevel);

            Play.Tap("RouletteExitButton", 2f);
            // The second route reaches the slots from the map instead of the visit popup.
            Play.Tap("MapButton");
            Play.Tap("CasinoButton");
            Play.Tap("SlotsButton", 2f);
            Assert.Equal(LevelId.Slots, Play.Resolve<LevelChanger>().CurrentLevel);
        }

        [Fact]
        public void ExchangePriceMovesAndAClosedTradePaysItsProfitOrLoss()
        {
            Play.Start();
            Enter(LevelId.Exchange);
            // Matches a lone rate such as "1.2345": one digit, a dot, then exactly four digits.
            string Rate() => Display.Texts().First(t => Regex.IsMatch(t, @"^\d\.\d{4}$"));
            var rate = Rate();
            EngineHost.RunFor(2f);
            // Two seconds of play must change the shown rate, or the price is not moving.
            Assert.NotEqual(rate, Rate());

            var achieved = 0;
            // Counts only the exchange-earned achievement, so other achievements' events do not
            // disturb the per-trade check.
            Play.Resolve<AchivementsService>().OnAchivementProgressChanged += id => achieved += id == AchivementId.MiniGameExchangeEarned ? 1 : 0;
            var seen = new HashSet<int>();
            // Alternates buy and sell for up to 8 trades and stops early once both a gain and a
            // loss were seen.
            for (var trade = 0; trade < 8 && seen.Count < 2; trade++)
            {
                Play.Tap(trade % 2 == 0 ? "BuyButton" : "SellButton");
                Play.Tap("DepositOk");
                // OK with the deposit still at 0 must leave the deposit screen showing "Deposit:
                // 0$".
                Assert.True(Play.Shows("Deposit: 0$"), "a zero deposit opens no trade");
                Play.Tap("DepositMax");
                Play.Tap("DepositUp");
                // DepositMax then DepositUp must still show exactly the money, so the deposit
                // cannot go past it.
                Assert.True(Play.Shows($"Deposit: {Money}$"), "the deposit stops at the money");
                Play.Tap("DepositOk", 3f);
                // Money and the achievement count are taken together after the trade opened, so
                // the difference measures only the close.
                var (before, achievedBefore) = (Money, achieved);
                Play.Tap("CloseDealButton");
                var profit = Money - before;
                // The latest log entry is the active one whose local x is 0.
                var log = EngineHost.AllObjects().Select(o => o.GetComponent<ExchangeLog>()).First(l => l != null && l.gameObject.activeInHierarchy && l.transform.localPosition.x == 0);
                // The entry's texts joined must read sign plus size: a profit of -37 gives "-37",
                // 12 gives "+12", 0 gives "0".
                Assert.Equal((profit > 0 ? "+" : profit < 0 ? "-" : "") + Math.Abs(profit), string.Concat(log.GetComponentsInChildren<TextMeshPro>().Select(t => t.text)));
                // The achievement rises by exactly one on a profitable close and not at all
                // otherwise.
                Assert.Equal(achievedBefore + (profit > 0 ? 1 : 0), achieved);
                // A zero result counts as neither sign, so the loop keeps trading.
                if (profit != 0)
                    seen.Add(Math.Sign(profit));
            }
            Assert.Equal(2, seen.Count);
        }

        // A sell trade's chart mirrors the one a buy trade draws from the same random numbers.
        [Fact]
        public void ASellTradesChartMirrorsABuyTradesChart()
        {
            Play.Start();
            Enter(LevelId.Exchange);
            var patterns = UnityEngine.Object.FindObjectOfType<Zenject.SceneContext>().Container.Resolve<ExchangePatternDictionary>();
            float[] Chart(string trade)
            {
                Play.Tap(trade);
                Play.Tap("DepositMax");
                Play.Tap("DepositOk", 1f);
                // Reseeding with the same value right after each trade opens makes both trades
                // draw the same random numbers before the chart is read.
                UnityEngine.Random.InitState(7);
                var segments = (List<ExchangePatternSegment>)Build.Get(patterns.GetPattern(false), "_segments");
                Play.Tap("CloseDealButton");
                return segments.Select(s => s.Value).ToArray();
            }
            var buy = Chart("BuyButton");
            // Assert.Equal compares the sequences element by element, so every sell segment must
            // be the negated buy segment.
            Assert.Equal(buy.Select(v => -v), Chart("SellButton"));
        }

        [Fact]
        public void ExchangeExitClosesTheOpenTradeAndReturnsToGameplay()
        {
            Play.Start();
            Enter(LevelId.Exchange);
            Play.Tap("SellButton");
            Play.Tap("DepositMax");
            Play.Tap("DepositOk", 3f);
            var before = Money;
            // Takes the number before " $" in the income line, with its sign: "Income: -12 $"
            // gives -12.
            var income = int.Parse(Regex.Match(Display.Texts().First(t => t.StartsWith("Income:")), @"(-?\d+) \$").Groups[1].Value);
            Play.Tap("ExitButton", 2f);
            Assert.Equal(LevelId.Gameplay, Play.Resolve<LevelChanger>().CurrentLevel);
            // Leaving while a trade is open must pay that shown income, loss included.
            Assert.Equal(before + income, Money);
        }

        [Fact]
        public void RouletteChipsGoOnFieldsAndUndoTakesTheLastBack()
        {
            Play.Start();
            Enter(LevelId.Roulette);
            Play.Tap("Red");
            // With no chip picked, tapping a field places nothing.
            Assert.True(Play.Shows("Bet: 0"), "no chip picked, no bet");
            Play.Tap("Chip5");
            Play.Tap("Number_7");
            Play.Tap("Chip10");
            Play.Tap("Red");
            // A 5 chip on 7 plus a 10 chip on red makes 15, and the last bet is the 10.
            Assert.True(Play.Shows("Bet: 15") && Play.Shows("Last bet: 10"));
            Play.Tap("UndoButton");
            // Undo takes back only the last chip placed: 15 - 10 leaves 5, and the last bet
            // becomes the 5.
            Assert.True(Play.Shows("Bet: 5") && Play.Shows("Last bet: 5"));
            Play.Tap("Chip500");
            // Picking a chip worth more than the money opens the not-enough-money popup.
            Assert.Equal(PopupId.NotEnoughMoney, Play.Resolve<PopupManager>().LastPopupId);
        }

        [Fact]
        public void RouletteBackFromTheWheelKeepsBetsAndMoney()
        {
            Play.Start();
            Enter(LevelId.Roulette);
            var money = Money;
            Play.Tap("Chip5");
            Play.Tap("Black");
            Play.Tap("ReadyButton", 1f);
            Assert.True(Play.Shows("Swipe up to spin"));
            // the table is out of the camera's view while the wheel shows
            Assert.Null(Display.Find("Black"));
            // Going back from the wheel must return the world to x 0 with the money untouched and
            // the 5 still on the table.
            Play.Tap("SpinBackButton", 1f);
            Assert.Equal(0f, GameObject.Find("World").transform.localPosition.x);
            Assert.Equal(money, Money);
            Assert.True(Play.Shows("Bet: 5"));
        }

        [Fact]
        public void RouletteSpinTakesTheBetAndPaysWinningFieldsTheirRate()
        {
            Play.Start();
            Enter(LevelId.Roulette);
            var money = Money;
            Play.Tap("Chip1");
            Play.Tap("Number_00");
            // One 1 chip on 00 and one on each of 0..36 covers all 38 numbers for 38, so exactly
            // one number chip wins whatever the result.
            for (var n = 0; n <= 36; n++)
                Play.Tap("Number_" + n, 0f);
            Play.Tap("Chip5");
            Play.Tap("Red");
            Play.Tap("Dozen1");
            // Red and the first dozen take 5 each, bringing the total stake to 38 + 10 = 48.
            Play.Tap("ReadyButton", 1f);
            SwipeUp();
            // The stake is taken when the swipe spins the wheel, before the ball lands.
            Assert.Equal(money - 48, Money);
            EngineHost.RunFor(20f);
            var result = int.Parse(Text("ResultNumber"));
            var reds = new[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
            // The winning number always pays 36, red adds 10 and the first dozen 15; for 7, 36 +
            // 10 + 15 = 61, a net +13. "0" and "00" both parse to 0, which is neither red nor in
            // 1..12, so they give 36, a net -12.
            var gain = 36 + (reds.Contains(result) ? 10 : 0) + (result >= 1 && result <= 12 ? 15 : 0);
            Assert.Equal(money - 48 + gain, Money);
            // The gain is never exactly 48, so the sign is "+" or "-": 46 shows "-2$", 61 shows
            // "+13$".
            Assert.True(Play.Shows($"{(gain > 48 ? "+" : "-")}{Math.Abs(gain - 48)}$"), "the log shows the result");

            // a single number: 36 times the chip when the ball lands on it, else the chip is lost
            Play.Tap("Chip1");
            Play.Tap("Number_00");
            Play.Tap("ReadyButton", 1f);
            SwipeUp();
            EngineHost.RunFor(20f);
            // Builds on the money after the first spin: the 1 chip is lost unless the result reads
            // "00", which returns 36.
            Assert.Equal(money - 48 + gain - 1 + (Text("ResultNumber") == "00" ? 36 : 0), Money);
        }

        [Fact]
        public void SlotsBetPickerStaysWithinTheMoney()
        {
            Play.Start();
            Enter(LevelId.Slots);
            var money = Money;
            Play.Tap("SpinButton");
            Assert.Equal(money, Money);
            // Bet buttons add to the bet: 10, +25 makes 35, +50 makes 85, up 86, down 85. The next
            // +50 is capped at the money, zero clears it and max sets it to the money.
            foreach (var (tap, bet) in new[] { ("Bet10", 10), ("Bet25", 35), ("Bet50", 85), ("BetUp", 86), ("BetDown", 85), ("Bet50", Math.Min(135, money)), ("BetZero", 0), ("BetMax", money) })
            {
                Play.Tap(tap);
                Assert.True(Play.Shows($"Bet: {bet}$"), tap);
            }
            Play.Tap("BetUp");
            // Stepping up from a bet already equal to the money opens the not-enough-money popup.
            Assert.Equal(PopupId.NotEnoughMoney, Play.Resolve<PopupManager>().LastPopupId);
        }

        [Fact]
        public void SlotsSpinTakesTheBetAndPaysBetTimesTheCombinationFactor()
        {
            Play.Start();
            Enter(LevelId.Slots);
            var outcomes = new HashSet<bool>();
            for (var spin = 0; spin < 12 && outcomes.Count < 2; spin++)
            {
                var before = Money;
                Play.Tap("Bet10");
                Play.Tap("SpinButton", 0.1f);
                // Only 0.1 s after the spin the 10 is already gone, so the stake leaves before the
                // reels stop.
                Assert.Equal(before - 10, Money);
                EngineHost.RunFor(3f);
                var symbols = GameObject.Find("Machine").GetComponentsInChildren<SlotsBarrel>()
                    .Select(b => ((SlotsBarrelValue)Build.Get(b, "_currentBarrelValue")).SlotsValue).ToList();
                // Pays the bet times the factor, rounded up: two cherries give 10 * 0.5 = 5 and
                // three lemons give 50.
                var paid = Mathf.CeilToInt(10 * Factor(symbols));
                Assert.Equal(before - 10 + paid, Money);
                Assert.True(Play.Shows(paid > 0 ? $"{paid} $" : "No luck this time"));
                outcomes.Add(paid > 0);
            }
            Assert.Equal(2, outcomes.Count);
            // a losing draw never shows a paying combination (such as the three bars)
            var table = (SlotsProbabilityTable)Build.Get(UnityEngine.Object.FindObjectOfType<SlotsGameController>(), "_probabilityTable");
            // Each of 300 combinations drawn from the table with the argument 100 must pay nothing
            // under Factor.
            for (var draw = 0; draw < 300; draw++)
                Assert.Equal(0, Factor(table.GetCombination(100).Values.ToList()));
        }

        // The pay table: three of a kind, the three bars, or two cherries.
        private static float Factor(List<SlotsValue> s)
        {
            // Three of a kind pays from this table: three cherries hit this branch and pay 2, not
            // the two-cherry 0.5.
            var triples = new Dictionary<SlotsValue, float> { { SlotsValue.Cherry, 2 }, { SlotsValue.Lemon, 5 }, { SlotsValue.Bell, 25 }, { SlotsValue.Bar1, 100 }, { SlotsValue.Bar2, 200 }, { SlotsValue.Bar3, 750 }, { SlotsValue.Seven, 5000 } };
            if (s.Distinct().Count() == 1)
                return triples[s[0]];
            // Sorting by enum order puts the three different bars in a fixed sequence, whatever
            // order the reels showed them in.
            if (s.OrderBy(v => v).SequenceEqual(new[] { SlotsValue.Bar1, SlotsValue.Bar2, SlotsValue.Bar3 }))
                return 50;
            // Exactly two cherries pay 0.5; every other mix pays 0.
            return s.Count(v => v == SlotsValue.Cherry) == 2 ? 0.5f : 0;
        }

        [Fact]
        public void CasinoSessionsAreSharedRunOutComeBackByAdAndWithTime()
        {
            Play.Start();
            Enter(LevelId.Slots);
            var service = Play.Resolve<MiniGamesService>();
            var left = service.GetGameSessionsCount(MiniGameId.roulette);
            SpinSlots("BetUp");
            // A slots spin lowers the roulette count, so both games draw from one pool of
            // sessions.
            Assert.Equal(left - 1, service.GetGameSessionsCount(MiniGameId.roulette));
            // Spins until the slots report no sessions, with a cap of 20; the roulette count must
            // then be 0 too.
            for (var spin = 0; spin < 20 && service.IsGameAvailable(MiniGameId.slots); spin++)
                SpinSlots("BetUp");
            Assert.Equal(0, service.GetGameSessionsCount(MiniGameId.roulette));

            Enter(LevelId.Roulette);
            Play.Tap("Chip1");
            Play.Tap("Red");
            Play.Tap("ReadyButton", 1f);
            Assert.Equal(PopupId.MiniGameClosed, Play.Resolve<PopupManager>().LastPopupId);
            // The closed popup shows a countdown in the mm:ss form.
            Assert.Contains(Display.Texts(), t => Regex.IsMatch(t, @"^\d\d:\d\d$"));
            Play.Tap("GetByAdsButton", 2f);
            var restored = service.GetMiniGameSettings(MiniGameId.slots).CountRestoredByAds;
            // The ad restores exactly the count set in the slots settings.
            Assert.Equal(restored, service.GetGameSessionsCount(MiniGameId.slots));

            var counter = Play.Resolve<User>().MiniGames.CasinoCounter;
            // Moves the shared counter's last change 601 s into the past, so the next frame must
            // add one session.
            counter.LastChangeTime = counter.LastChangeTime.AddSeconds(-601);
            EngineHost.Frame();
            Assert.Equal(restored + 1, service.GetGameSessionsCount(MiniGameId.roulette));
        }

        [Fact]
        public void EveryThirdMiniGameResultShowsAForcedAd()
        {
            Play.Start();
            Enter(LevelId.Slots);
            var ads = 0;
            Play.Resolve<AdvertismentController>().OnShowed += type => ads++;
            var shown = new List<int>();
            for (var spin = 0; spin < 6; spin++)
            {
                SpinSlots();
                EngineHost.RunFor(1f);
                shown.Add(ads);
            }
            // The running ad count after each of six results: the first ad comes with the third
            // result and the second with the sixth.
            Assert.Equal(new[] { 0, 0, 1, 1, 1, 2 }, shown);
        }

        [Fact]
        public void SlotsFirstRunTutorialRunsOnce()
        {
            Play.Start();
            // The money is read before entering, so the tutorial's reward can be measured.
            var money = Money;
            Enter(LevelId.Slots, tutorial: true);
            var text = Play.Resolve<Tutorial.TutorialController>().TutorialText;
            // Checks the tip is shown, then clicks the tutorial text twice with short runs between
            // the clicks to move past it.
            void Continue(int tip)
            {
                Assert.True(Play.Shows($"Tip {tip}:"), "tip " + tip);
                text.ShadowClick();
                EngineHost.RunFor(0.3f);
                text.ShadowClick();
                EngineHost.RunFor(0.6f);
            }
            Assert.Null(Display.Find("SlotsExitButton"));
            for (var tip = 1; tip <= 5; tip++)
                Continue(tip);
            // The first five tips pay 100 before any spin.
            Assert.Equal(money + 100, Money);
            // Each tutorial bet is spun in turn and followed by its own tips; the 50 bet is
            // followed by none.
            foreach (var (bet, tips) in new[] { ("Bet10", new[] { 6, 7, 8 }), ("Bet25", new[] { 9, 10 }), ("Bet50", new int[0]) })
            {
                SpinSlots(bet);
                EngineHost.RunFor(1.5f);
                foreach (var tip in tips)
                    Continue(tip);
            }
            Assert.True(Play.Shows("You win"), "the last tutorial spin wins");
            Continue(11);
            // The exit button stays hidden until the last tip is done.
            Assert.NotNull(Display.Find("SlotsExitButton"));

            Play.Tap("SlotsExitButton", 2f);
            Enter(LevelId.Slots, tutorial: true);
            // Entering again without marking anything as seen shows no tip, so the finished
            // tutorial was stored.
            Assert.False(Play.Shows("Tip 1:"));
            Assert.NotNull(Display.Find("SlotsExitButton"));
        }
    }
}
