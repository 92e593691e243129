// Settings and services: the parental gate before the links, music under popups, quit, version, sounds, notifications, cheats.
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Host;
using SoundsFramework;
using UnityEngine;
using UserData;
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
            Assert.True(Play.Shows("Continue (locked)") && !Play.Shows("(0)"));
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

            // stopped with a fade under a popup, it fades from where it is; a second stop ends it once
            Play.Tap("SettingsButton", 1f);
            sounds.StopSound(SoundKeyType.tag, "music", 1f);
            EngineHost.Frame();
            Assert.True(music.volume <= full / 2 + 0.01f, music.volume.ToString());
            sounds.StopSound(SoundKeyType.tag, "music", 0.1f);
            EngineHost.RunFor(0.2f);
            sounds.PlayMusic("music_main");
            EngineHost.RunFor(1.5f);
            item = UnityEngine.Object.FindObjectsOfType<SoundItemPoolObject>().First(s => s.SoundKey == "music_main");
            Assert.True(((AudioSource)Build.Get(item, "_audioSource")).isPlaying);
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

        // A tap clicks, the popup sounds as it shows and as its close button (shown after 3.5 s) hides it.
        [Fact]
        public void ButtonsClickAndPopupsSoundAsTheyShowAndHide()
        {
            StartGameplay();
            var sounds = Play.Resolve<SoundManager>();
            Assert.True(Display.Tap("SettingsButton"));
            Assert.True(sounds.IsPlayed("ui_click") && sounds.IsPlayed("ui_popupShow"));
            EngineHost.RunFor(4f);
            Assert.False(sounds.IsPlayed("ui_click"));
            Assert.True(Display.Tap("closeButton"));
            Assert.True(sounds.IsPlayed("ui_click") && sounds.IsPlayed("ui_popupHide"));
            EngineHost.RunFor(1f);
            Assert.False(Play.Resolve<PopupManager>().IsAnyPopupsOpened);
        }

        // In the background: a notification on days 1, 3, 7, 14 and 21 (one of two texts each) and one when the energy is back; back in the game: none.
        [Fact]
        public void GoingToTheBackgroundSchedulesTheDayAndEnergyNotifications()
        {
            StartGameplay();
            Play.Resolve<UserWalletService>().Energy = 90;
            EngineHost.SendPause(true);
            var days = new[] { (1, "Your career is waiting for you!"), (3, "Your energy is full again."), (7, "We miss you!"),
                (14, "New goods are waiting in the shop."), (21, "Come back and reach the top!") };
            Assert.Equal(6, NotificationManager.Scheduled.Count);
            Assert.All(NotificationManager.Scheduled, n => Assert.Equal("Life Story", n.Title));
            foreach (var ((day, text), n) in days.Zip(NotificationManager.Scheduled))
                Assert.True(Math.Round(n.Delay.TotalDays) == day && (n.Message == text || n.Message == "Life goes on. " + text), n.Message);
            var energy = NotificationManager.Scheduled.Last();
            Assert.Equal("Your energy is restored. Time to get back to work!", energy.Message);
            Assert.Equal(10 * 150, energy.Delay.TotalSeconds, 0);
            EngineHost.SendPause(false);
            Assert.Empty(NotificationManager.Scheduled);
        }

        // The cheats panel (on in release: CheatsService.CheatsAvailable), opened by its button and "+": "+1001" adds that money.
        [Fact]
        public void CheatsPanelAddsMoney()
        {
            StartGameplay();
            var wallet = Play.Resolve<UserWalletService>();
            var money = wallet.Money;
            Assert.DoesNotContain("+", GUI.Buttons);
            Play.Tap("CheatsButton");
            Play.Tap("+");
            Assert.True(Play.Shows("Earned: "));
            Play.Tap("+1001");
            Assert.Equal(money + 1001, wallet.Money);
            wallet.Happiness = 50;
            Play.Tap("MAX#2");
            Assert.Equal(100, wallet.Happiness);
        }
    }
}
