/*
 * Plays the tutorial to its end and checks what a restart keeps. PlayTutorial taps what each step
 * asks for until the controller reports completion, or fails after 300 taps with the step and the
 * screen's lines. One test shifts the daily bonus time and restarts on the same folder to check
 * that money, activity level and tutorial state are restored and the daily reward shows. The other
 * resets from settings and plays the new character's tutorial again.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UserData;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        /// <summary>
        /// Tappables on this layer are taken as the item the current step asks for.
        /// </summary>
        private const int ClickableLayer = 15;

        // Plays the tutorial as a player does: the item a step asks for, else a tap on the text's shadow.
        internal static void PlayTutorial()
        {
            var tutorial = Play.Resolve<Tutorial.TutorialController>();
            // The 300-tap cap lets a stuck step end in the failed assertion below instead of
            // looping forever.
            for (var taps = 0; taps < 300 && !tutorial.IsTutorialCompleted; taps++)
            {
                // If several tappables are on the layer, the last one in Display.Tappables order
                // is clicked.
                var asked = Display.Tappables().LastOrDefault(item => item.gameObject.layer == ClickableLayer);
                if (asked != null)
                    asked.SimulateClick();
                else
                    Display.Tap("TutorialShadow");
                // Each tap gets half a second of engine time before completion is checked again.
                EngineHost.RunFor(0.5f);
            }
            Assert.True(tutorial.IsTutorialCompleted, "stuck at step " + tutorial.CurrentTutorialStep + "\n" + string.Join("\n", Display.Lines()));
        }

        [Fact]
        public void TheTutorialPlaysToItsEndAndAnotherStartGoesOnFromIt()
        {
            var folder = Play.Start();
            StartTests.CreateCharacterAndPickCareer("Politics");
            var tutorial = Play.Resolve<Tutorial.TutorialController>();
            Assert.Equal(UserActivityType.Politics, tutorial.PickedCareer);

            PlayTutorial();

            EngineHost.RunFor(2f);
            // the next start comes a day later
            Play.Resolve<User>().UserSessionInfo.LastDailyBonusReceivingTime -= System.TimeSpan.FromHours(25);
            Play.Resolve<User>().Save();
            EngineHost.RunFor(0.5f);
            var money = Play.Resolve<UserWalletService>().Money;
            var politics = Play.Resolve<UserActivitiesService>().GetActivityLevel(UserActivityType.Politics);
            // A level above 1 shows the run changed it, so the equality after the restart tests
            // real restored progress.
            Assert.True(politics > 1);

            Play.Start(folder);
            EngineHost.RunFor(4f);

            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
            // No "Male" button means character creation was skipped on this start.
            Assert.Null(Display.Find("Male"));
            Assert.True(Play.Resolve<Tutorial.TutorialController>().IsTutorialCompleted);
            Assert.Equal("Alex", Play.Resolve<User>().Personality.UserPerson.Name);
            Assert.Equal(money, Play.Resolve<UserWalletService>().Money);
            Assert.Equal(politics, Play.Resolve<UserActivitiesService>().GetActivityLevel(UserActivityType.Politics));
            Assert.Equal(PopupId.DailyReward, Play.Resolve<PopupManager>().LastPopupId);
            Assert.True(Play.Resolve<UserSessionInfoService>().IsDailyRewardNeedToShow);
            Play.Tap("GetRewardButton", 2f);
            // then the start-of-session random event
            Assert.Equal(PopupId.SimpleRandomEvent, Play.Resolve<PopupManager>().LastPopupId);
        }

        // Settings → reset: the new character in the same run gets the tutorial from its first tip, and its life is kept.
        [Fact]
        public void AfterAResetTheNewLifePlaysTheTutorialFromItsStartAndIsKept()
        {
            var folder = Play.Start();
            StartTests.CreateCharacterAndPickCareer();
            PlayTutorial();
            Play.Tap("SettingsButton", 1f);
            Play.Tap("ResetGameProgressButton");
            Play.Tap("OK", 3f);

            StartTests.CreateCharacterAndPickCareer();
            // Seeing "Welcome!" right after creation shows the tutorial is back at its first tip.
            Assert.True(Play.Shows("Welcome!"));
            PlayTutorial();

            Play.Start(folder);
            EngineHost.RunFor(4f);
            // Reaching Gameplay instead of the creation screen shows the new character's save was
            // loaded.
            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        }
    }
}
