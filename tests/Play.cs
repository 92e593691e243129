// Drives the game through the Host's start, as a player would: fresh save folder, taps, waiting.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Play
    {
        public static string NewSaveFolder() => Path.Combine(Path.GetTempPath(), "lifesim-tests", Guid.NewGuid().ToString("N"));

        public static string Start(string folder = null)
        {
            folder = folder ?? NewSaveFolder();
            // the tests draw one fixed random sequence
            UnityEngine.Random.InitState(1);
            Boot.Start(folder);
            EngineHost.RunFor(1f);
            return folder;
        }

        public static void Tap(string name, float wait = 0.5f)
        {
            Assert.True(Display.Tap(name), "nothing to tap: " + name + "\n" + string.Join("\n", Display.Lines()));
            EngineHost.RunFor(wait);
        }

        // Past the tutorial, as its last step ends it (while it runs, only the taps it asks for reach the screen).
        public static void PastTutorial()
        {
            var tutorial = Resolve<Tutorial.TutorialController>();
            tutorial.TutorialText.Hide();
            tutorial.Complete();
            EngineHost.RunFor(1f);
        }

        // Closes the open popups (a later start's daily reward and event, congratulations), as the player does.
        public static void ClosePopups()
        {
            var popups = Resolve<PopupManager>();
            for (var i = 0; i < 5 && popups.IsAnyPopupsOpened; i++)
            {
                popups.ClosePopup();
                EngineHost.RunFor(1f);
            }
        }

        // Text typed into the active field (the keyboard).
        public static void Type(string text)
        {
            ((TextInput)Resolve<ITextInput>()).EnterText(text);
            EngineHost.RunFor(0.5f);
        }

        public static bool Shows(string text) => Display.Texts().Any(t => t.Contains(text));

        public static T Resolve<T>() => Zenject.ProjectContext.Instance.Container.Resolve<T>();
    }
}
