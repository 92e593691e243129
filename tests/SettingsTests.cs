// Settings and services: the parental gate before the links, music under popups, quit, version.
using System;
using System.Linq;
using Host;
using SoundsFramework;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        private static readonly string[] Digits = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

        private static void StartGameplay()
        {
            Play.Start();
            StartTests.CreateCharacterAndPickCareer();
            Play.PastTutorial();
        }

        // The digits the gate asks for, read from its question on screen ("four, zero, seven").
        private static int[] Question()
        {
            var text = Display.Texts().First(t => t.Split(", ").Length == 3 && t.Split(", ").All(Digits.Contains));
            return text.Split(", ").Select(w => Array.IndexOf(Digits, w)).ToArray();
        }

        [Fact]
        public void RateAsksTheParentalGateAndOnlyTheRightAnswerGoesOn()
        {
            StartGameplay();
            var review = Play.Resolve<IOSNativeReview>();
            Play.Tap("SettingsButton", 1f);
            Play.Tap("RateButton", 1f);
            Assert.Equal(PopupId.ParentalControl, Play.Resolve<PopupManager>().LastPopupId);
            Assert.True(Play.Shows("Continue (locked)"));
            var asked = Question();
            var wrong = Enumerable.Range(0, 10).Where(d => d != asked[0]).Take(3).ToArray();
            foreach (var d in wrong)
                Play.Tap("Digit" + d);
            Assert.Null(Display.Find("GateContinueButton"));
            Assert.Equal(0, review.RequestCount);

            foreach (var d in Question())
                Play.Tap("Digit" + d);
            Assert.True(Play.Shows("Continue") && !Play.Shows("Continue (locked)"));
            Play.Tap("GateContinueButton", 1f);
            Assert.Equal(1, review.RequestCount);
            Assert.NotEqual(PopupId.ParentalControl, Play.Resolve<PopupManager>().LastPopupId);
        }

        [Fact]
        public void PublisherAndFeedbackOpenTheirLinksBehindTheGate()
        {
            StartGameplay();
            Application.openedUrls.Clear();
            Play.Tap("SettingsButton", 1f);
            foreach (var button in new[] { "PublisherButton", "FeedbackButton" })
            {
                Play.Tap(button, 1f);
                Assert.Empty(Application.openedUrls);
                foreach (var d in Question())
                    Play.Tap("Digit" + d);
                Play.Tap("GateContinueButton", 1f);
                Assert.Single(Application.openedUrls);
                Application.openedUrls.Clear();
            }
        }

        // The music (tag "music") is turned down under it and back after.
        [Fact]
        public void MusicIsTurnedDownUnderAPopupAndBackAfter()
        {
            StartGameplay();
            var sounds = Play.Resolve<SoundManager>();
            sounds.PlayMusic("music_main");
            EngineHost.RunFor(1f);
            var item = UnityEngine.Object.FindObjectsOfType<SoundItemPoolObject>().First(s => s.SoundKey == "music_main");
            var music = (AudioSource)Build.Get(item, "_audioSource");
            var full = music.volume;
            Play.Tap("SettingsButton", 1f);
            Assert.Equal(full / 2, music.volume, 2);
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFor(2f);
            Assert.False(Play.Resolve<PopupManager>().IsAnyPopupsOpened);
            Assert.Equal(full, music.volume, 2);
            Assert.True(music.isPlaying && music.loop);
        }

        // The back key with nothing open asks to quit; No stays, Yes quits.
        [Fact]
        public void BackKeyAsksToQuitAndYesQuits()
        {
            StartGameplay();
            Application.quitRequested = false;
            var dialogs = (SystemDialogService)Play.Resolve<ISystemDialogService>();
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFor(0.5f);
            Assert.Equal("Do you want to quit the game?", dialogs.Pending.Message);
            Assert.True(dialogs.Answer("No"));
            Assert.False(Application.quitRequested);
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFor(0.5f);
            Assert.True(dialogs.Answer("Yes"));
            Assert.True(Application.quitRequested);
        }

        // The version label: app version and build type's letter (f: Freemium), then the data version (release: no "d").
        [Fact]
        public void SettingsShowTheVersionAndBuildType()
        {
            StartGameplay();
            Play.Tap("SettingsButton", 1f);
            Assert.True(Play.Shows("v" + Application.version + "f(1)"), string.Join("\n", Display.Texts()));
        }
    }
}
