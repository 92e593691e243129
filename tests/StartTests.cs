/*
 * Drives the app's first start through simulated taps and checks the result in the scene, services
 * and save. CreateCharacterAndPickCareer walks from the first creation page to the Gameplay scene,
 * and other test classes call it right after Play.Start. The tests check the start-up screen
 * settings, that a name is needed, the double back-press quit, and that restarting on the folder
 * Play.Start returned drops a save made before the tutorial ended.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UserData;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        // The first start: character creation, the career pick, then the Gameplay scene.
        internal static void CreateCharacterAndPickCareer(string career = "StartUp")
        {
            // Begins by tapping "Male", so the caller must be on the first creation page of a
            // fresh run.
            Play.Tap("Male");
            Play.Tap("NameInput");
            Play.Type("Alex");
            Play.Tap("Next");
            Play.Tap("Preset2");
            Play.Tap("Done", 2f);
            Play.Tap("Text");
            Play.Tap("Continue", 1f);
            Play.Tap("Text");
            // The career is picked by button name; the default "StartUp" matches the
            // UserActivityType.StartUp checked after creation.
            Play.Tap(career);
            Play.Tap("Continue", 3f);
        }

        [Fact]
        public void FirstStartCreatesTheCharacterThenLoadsGameplay()
        {
            // Both values are set to something else first, so the later assertions pass only if
            // start-up changed them.
            tk2dSystem.CurrentPlatform = "1x";
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Play.Start();
            Assert.Equal("Logo", SceneManager.GetActiveScene().name);
            // the start-up services ran: the 2x sprites for a 1920-pixel screen, the screen kept on
            Assert.Equal("2x", tk2dSystem.CurrentPlatform);
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            Assert.Null(Display.Find("Continue"));

            CreateCharacterAndPickCareer();

            Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
            var personality = Play.Resolve<UserPersonalityService>();
            Assert.True(personality.IsUserPersonCreated);
            Assert.Equal("Alex", Play.Resolve<User>().Personality.UserPerson.Name);
            Assert.Equal(UserActivityType.StartUp, Play.Resolve<Tutorial.TutorialController>().PickedCareer);
            Assert.False(Play.Resolve<PopupManager>().IsAnyPopupsOpened);
        }

        [Fact]
        public void TheNameIsNeededBeforeTheNextPage()
        {
            Play.Start();
            Play.Tap("Male");
            // With no name typed yet, the Next button is not on screen at all.
            Assert.Null(Display.Find("Next"));
            Play.Tap("NameInput");
            Play.Type("Alex");
            Assert.NotNull(Display.Find("Next"));
        }

        [Fact]
        public void TwoBackPressesWithinASecondCloseTheApp()
        {
            Play.Start();
            // After a single press, 1.5 s goes by with no second press, so nothing quits.
            UnityEngine.EngineHost.PressKey(UnityEngine.KeyCode.Escape);
            UnityEngine.EngineHost.RunFor(1.5f);
            Assert.False(UnityEngine.Application.quitRequested);

            // These two presses are 0.5 s apart, which is inside the one-second window.
            UnityEngine.EngineHost.PressKey(UnityEngine.KeyCode.Escape);
            UnityEngine.EngineHost.RunFor(0.5f);
            UnityEngine.EngineHost.PressKey(UnityEngine.KeyCode.Escape);
            UnityEngine.EngineHost.RunFor(0.5f);
            Assert.True(UnityEngine.Application.quitRequested);
        }

        [Fact]
        public void ASaveMadeBeforeTheTutorialEndsIsDropped()
        {
            var folder = Play.Start();
            CreateCharacterAndPickCareer();
            // The save happens while the tutorial is still unfinished, and a second of engine time
            // follows before the restart.
            Play.Resolve<User>().Save();
            UnityEngine.EngineHost.RunFor(1f);

            // Same folder, so the restart reads the save just written.
            Play.Start(folder);

            Assert.Equal("Logo", SceneManager.GetActiveScene().name);
            Assert.False(Play.Resolve<UserPersonalityService>().IsUserPersonCreated);
            Assert.NotNull(Display.Find("Male"));
        }
    }
}
