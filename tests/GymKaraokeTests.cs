// The Gym and Karaoke mini-games from the start: difficulties, wins and losses, sessions, tutorials.
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using MiniGames.Karaoke;
using UnityEngine;
using UserData;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test starts from a fresh save, and the asserts imply health 50 and happiness 20 at
    /// that start: 50 + 6 = 56 after a doubled win, 50 − 3 = 47 after a loss, 20 + 3 = 23 and 20 −
    /// 3 = 17 for karaoke.
    /// </summary>
    public class GymKaraokeTests
    {
        [Fact]
        public void GymWinRaisesHealthByTheBonusDoubledAfterTheAd()
        {
            Play.Start();
            Enter(LevelId.Gym, tutorialDone: true);
            // At first only difficulty 1 can be picked, and the lock text for the next one counts
            // down from three workouts.
            Assert.NotNull(Display.Find("Difficulty1"));
            Assert.Null(Display.Find("Difficulty2"));
            Assert.True(Play.Shows("Finish 3 workouts with 20 kg to open"));
            // The ad tap doubles the win bonus that the difficulty screen shows, giving 6 where
            // the karaoke win without an ad pays +3.
            Play.Tap("AdsButton", 1f);
            Assert.Contains("6", Display.Texts());
            Pick("Difficulty1");
            // Each pick uses one session, so one start leaves a count of 2; the closed-game test
            // below shows that three starts use all of a game's sessions.
            Assert.Equal(2, Play.Resolve<MiniGamesService>().GetGameSessionsCount(MiniGameId.gym));
            WinGym();
            Assert.True(Play.Shows("You win!") && Play.Shows("+6"));
            Assert.Equal(56, Play.Resolve<UserWalletService>().Health);
        }

        [Fact]
        public void GymThreeMissesLoseHealthAndRestartOffersTheDifficultiesAgain()
        {
            Play.Start();
            Enter(LevelId.Gym, tutorialDone: true);
            Pick("Difficulty1");
            // The tap goes to the hand opposite the prompt, so it counts as a miss and shows one
            // X.
            Play.Tap(Display.Texts().Contains("Lift left!") ? "GymHandRight" : "GymHandLeft", 0.1f);
            Assert.Single(Display.Texts(), "X");
            // Two seconds with no further taps end the round in a loss of 3 health.
            EngineHost.RunFor(2f);
            Assert.True(Play.Shows("You lose") && Play.Shows("-3"));
            Assert.Equal(47, Play.Resolve<UserWalletService>().Health);
            // Restart leads back to the difficulty list rather than straight into a new round.
            Play.Tap("RestartButton", 1f);
            Assert.NotNull(Display.Find("Difficulty1"));
        }

        [Fact]
        public void ADifficultyOpensAfterThreeCompletionsOfTheOneBelow()
        {
            Play.Start();
            Enter(LevelId.Gym, tutorialDone: true);
            // Each pass picks difficulty 1 and wins, and only the first two passes restart; after
            // the first win the lock text reads two workouts left.
            for (var i = 0; i < 3; i++)
            {
                Pick("Difficulty1");
                WinGym();
                if (i < 2)
                    Play.Tap("RestartButton", 1f);
                if (i == 0)
                    Assert.True(Play.Shows("Finish 2 workouts with 20 kg to open"));
            }
            // After the third win the end popup has no restart button, so the level is entered
            // again to see the list, where the 40 kg tier is open with its own counter at three.
            Assert.Null(Display.Find("RestartButton"));
            Enter(LevelId.Gym, tutorialDone: true);
            Assert.NotNull(Display.Find("Difficulty2"));
            Assert.True(Play.Shows("40 kg") && Play.Shows("Finish 3 workouts with 40 kg to open"));
        }

        [Fact]
        public void WithNoSessionLeftMiniGameClosedShowsItsRefillTimerAndItsAdOpensOne()
        {
            Play.Start();
            var games = Play.Resolve<MiniGamesService>();
            for (var i = 0; i < 3; i++)
                games.StartGame(MiniGameId.karaoke);
            // as the map's button does for a closed game
            Play.Resolve<PopupManager>().ShowPopup(PopupId.MiniGameClosed, null, MiniGameId.karaoke);
            EngineHost.RunFor(1.5f);
            Assert.True(Play.Shows("Mini Game Closed"));
            // The refill timer must read between 14:00 and 15:59 shortly after the sessions run
            // out.
            Assert.Contains(Display.Texts(), t => Regex.IsMatch(t, "^1[45]:[0-5][0-9]$"));
            Play.Tap("GetByAdsButton", 1f);
            // One ad gives back exactly one session and closes the popup.
            Assert.Equal(1, games.GetGameSessionsCount(MiniGameId.karaoke));
            Assert.False(Play.Shows("Mini Game Closed"));
        }

        [Fact]
        public void GymTutorialRunsOnce()
        {
            Play.Start();
            // With tutorialDone false no first-start key is written, so this first entry runs the
            // tutorial.
            Enter(LevelId.Gym, tutorialDone: false);
            Assert.True(Play.Shows("Tip 1"));
            // Four tips come before the first prompt, and the right-hand tap is the one the
            // tutorial asks for.
            for (var i = 0; i < 4; i++)
                ContinueTutorial();
            Assert.True(Play.Shows("Lift right!"));
            Play.Tap("GymHandRight");
            ContinueTutorial();
            EngineHost.RunFor(3f);
            // The second entry also writes no key, so the missing tip shows that the game recorded
            // the finished tutorial itself.
            Enter(LevelId.Gym, tutorialDone: false);
            Assert.False(Play.Shows("Tip 1"));
            Assert.NotNull(Display.Find("Difficulty1"));
        }

        [Fact]
        public void TheBackKeyDoesNothingWhileAMiniGamesFirstTutorialRuns()
        {
            Play.Start();
            // Exchange is entered too; because tutorialDone is false, Enter writes no key and each
            // level opens with its tutorial.
            foreach (var level in new[] { LevelId.Gym, LevelId.Karaoke, LevelId.Exchange })
            {
                Enter(level, tutorialDone: false);
                EngineHost.PressKey(KeyCode.Escape);
                EngineHost.RunFor(3f);
                // The active scene still being named after the level shows that Escape did not
                // leave the mini-game.
                Assert.Equal(level.ToString(), UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.True(Play.Shows("Tip 1"));
            }
        }

        [Fact]
        public void KaraokeWinsWhenEveryNoteIsTappedInTheTrigger()
        {
            Play.Start();
            Enter(LevelId.Karaoke, tutorialDone: true);
            Pick("Difficulty1");
            // The loop stops at the end popup or after 600 passes, each pass being a 0.1 s tap or
            // a single frame, and the asserts below then judge the result.
            for (var frame = 0; frame < 600 && Display.Find("RestartButton") == null; frame++)
                TapNoteInTrigger();
            Assert.True(Play.Shows("You win!") && Play.Shows("+3"));
            // No X on screen means that no tap missed a note.
            Assert.DoesNotContain("X", Display.Texts());
            Assert.Equal(23, Play.Resolve<UserWalletService>().Happiness);
        }

        [Fact]
        public void KaraokeEmptyTapsAndMissedNotesLoseAndBackLeadsToGameplay()
        {
            Play.Start();
            Enter(LevelId.Karaoke, tutorialDone: true);
            Pick("Difficulty1");
            // At this point no note is in the string's trigger, so the tap is an empty tap and
            // counts as one miss.
            Play.Tap("String(Clone)", 0.05f);
            Assert.Single(Display.Texts(), "X");
            // Eight seconds without taps let the remaining notes pass unplayed, which ends the
            // round in a loss.
            EngineHost.RunFor(8f);
            Assert.True(Play.Shows("You lose") && Play.Shows("-3"));
            Assert.Equal(17, Play.Resolve<UserWalletService>().Happiness);
            Play.Tap("EndBackButton", 3f);
            Assert.Equal("Gameplay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void KaraokeTutorialRunsOnce()
        {
            Play.Start();
            Enter(LevelId.Karaoke, tutorialDone: false);
            Assert.True(Play.Shows("Tip 1"));
            ContinueTutorial();
            ContinueTutorial();
            // After two tips, six seconds let the first note reach a trigger so that a string
            // shows Sing!.
            EngineHost.RunFor(6f);
            Assert.True(Play.Shows("Sing!"));
            ContinueTutorial();
            // The test fails here if no string shows Sing! at this moment, because the helper then
            // only runs a frame.
            Assert.True(TapNoteInTrigger());
            ContinueTutorial();
            EngineHost.RunFor(3f);
            Enter(LevelId.Karaoke, tutorialDone: false);
            Assert.False(Play.Shows("Tip 1"));
            Assert.NotNull(Display.Find("Difficulty1"));
        }

        internal static void Enter(LevelId level, bool tutorialDone)
        {
            // Writing 0 to the first-start key makes the entry skip straight to the difficulty
            // list; every level other than Gym writes the karaoke key.
            if (tutorialDone)
                PlayerPrefs.SetInt(level == LevelId.Gym ? "GYM_FIRST_START" : "KARAOKE_FIRST_START", 0);
            Play.Resolve<LevelChanger>().StartLoadLevel(level, true);
            EngineHost.RunFor(3f);
        }

        // Picks a difficulty and waits for the countdown's "1", then its "start!".
        internal static void Pick(string difficulty)
        {
            Play.Tap(difficulty, 0);
            // Each of the two texts gets at most 200 frames; if one never appears the helper goes
            // on without failing and leaves the check to later asserts.
            foreach (var shown in new[] { "1", "start!" })
                for (var i = 0; i < 200 && !Display.Texts().Contains(shown); i++)
                    EngineHost.Frame();
        }

        // Taps the lit hand until the end popup shows (difficulty 1: ten right taps).
        internal static void WinGym()
        {
            // The cap of 20 taps ends the loop even when no end popup appears, and the second that
            // follows gives the end popup time to show its texts.
            for (var i = 0; i < 20 && Display.Find("EndBackButton") == null; i++)
                Play.Tap(Display.Texts().Contains("Lift left!") ? "GymHandLeft" : "GymHandRight", 0.1f);
            EngineHost.RunFor(1f);
        }

        // A tap on the tutorial's shadow ends the text's typing, a second one goes on.
        private static void ContinueTutorial()
        {
            EngineHost.RunFor(0.5f);
            Play.Tap("TutorialShadow", 0.1f);
            Play.Tap("TutorialShadow");
        }

        // Taps the string that shows "Sing!" (its note is in the trigger), as a player does; else a frame passes.
        private static bool TapNoteInTrigger()
        {
            var line = Display.Touchables().FirstOrDefault(t => t.Texts.Contains("Sing!"));
            // When no touchable shows Sing!, FirstOrDefault returns the default entry, whose
            // Object is null.
            if (line.Object == null)
            {
                EngineHost.Frame();
                return false;
            }
            Play.Tap(line.Path, 0.1f);
            return true;
        }
    }
}
