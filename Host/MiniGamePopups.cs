// The Gym and Karaoke popups (start with its difficulties, end, no session left) and the parts both scenes share.
using System.Collections.Generic;
using MiniGames;
using Popups;
using Popups.MiniGames;
using Popups.MiniGames.Gym;
using Popups.MiniGames.Karaoke;
using TMPro;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// Gym and Karaoke start popups differ only in the difficulty button type and the game id.
        /// BuildPopup finds this method by its name, "Popup" plus the PopupId, and calls it on the
        /// root it built.
        /// </summary>
        private static void PopupGymStart(GameObject root) => StartPopup<GymStartDifficultyButton>(root, MiniGameId.gym);

        private static void PopupKaraokeStart(GameObject root) => StartPopup<KaraokeStartDifficultyButton>(root, MiniGameId.karaoke);

        /// <summary>
        /// Both end popups use the same EndPopup, with nothing specific to either game.
        /// </summary>
        private static void PopupGymEnd(GameObject root) => EndPopup(root);

        private static void PopupKaraokeEnd(GameObject root) => EndPopup(root);

        /// <summary>
        /// BuildPopup adds the MiniGameClosedPopup component before it calls this customizer, so
        /// GetComponent finds it here. The "GetByAds" button calls that method on the root itself.
        /// </summary>
        private static void PopupMiniGameClosed(GameObject root)
        {
            Build.Label(root, "Title", "Popup.MiniGameClosed.Title");
            Casino.Set(root.GetComponent<MiniGameClosedPopup>(), "_timerLabel", PopupKit.Label(root, "Timer", ""));
            PopupKit.Label(Build.Button(root, "GetByAdsButton", root, "GetByAds").gameObject, "Label", "Watch ad: open");
        }

        // Five difficulty buttons ("Difficulty1".."Difficulty5"): bonus (and weight) while open, what opens it while closed; the ad button doubles the bonus.
        private static void StartPopup<T>(GameObject root, MiniGameId game) where T : AbstractPickDifficultyButton
        {
            // For GymStart and KaraokeStart, BuildPopup has already added this BaseStartGamePopup.
            // Every difficulty button and the ads button get a reference back to it.
            var popup = root.GetComponent<BaseStartGamePopup>();
            for (var i = 0; i < 5; i++)
            {
                // Names count from 1 but ids from 0: loop index 0 makes "Difficulty1" with
                // MiniGameDifficultyId 0, and index 4 makes "Difficulty5" with id 4.
                var button = Build.Child<T>(root, "Difficulty" + (i + 1));
                Casino.Set(button, "_popup", popup);
                Build.Set(button, "_difficultyId", (MiniGameDifficultyId)i);
                // The open and closed state objects are read back from fields the button already
                // holds. The bonus label and weight label go under the open state, and the
                // requirement label goes under the closed one.
                var open = (GameObject)Build.Get(button, "_availableState");
                Casino.Set(button, "_bonusLabel", PopupKit.Label(open, "Bonus", ""));
                Casino.Set(button, "_requirementLabel", PopupKit.Label((GameObject)Build.Get(button, "_inavailableState"), "Requirement", ""));
                // This tests the runtime type, so only gym buttons get a weight label. Karaoke
                // buttons are left without one.
                if (button is GymStartDifficultyButton)
                    Casino.Set(button, "_weightLabel", PopupKit.Label(open, "Weight", ""));
            }
            var ads = Build.Child<MiniGamesAdsButton>(root, "AdsButton");
            // The ads button is told which game it belongs to through the game argument, gym or
            // karaoke.
            Build.Set(ads, "_miniGameId", game);
            Casino.Set(ads, "_popup", popup);
            PopupKit.Label(ads.gameObject, "Label", "Watch ad: x2");
            Casino.Set(ads, "_timerLabel", PopupKit.Label((GameObject)Build.Get(ads, "_cooldownObj"), "Timer", ""));
            // The start popup's back button leaves the mini-game for the Gameplay level.
            MiniGameKit.LevelButton(root, "StartBackButton", LevelId.Gameplay);
        }

        // Win or loss title, the result ("+3"), restart (grey without a session) and back to Gameplay.
        private static void EndPopup(GameObject root)
        {
            // BuildPopup added this BaseEndGamePopup for GymEnd and KaraokeEnd before calling
            // here.
            var popup = root.GetComponent<BaseEndGamePopup>();
            PopupKit.Label((GameObject)Build.Get(popup, "_winObj"), "Label", "You win!");
            PopupKit.Label((GameObject)Build.Get(popup, "_lossObj"), "Label", "You lose");
            // The popup takes a list of result labels, and this one-element list fills it with the
            // single "Result" label.
            Build.Set(popup, "_resultLabels", new List<TextMeshPro> { PopupKit.Label(root, "Result", "") });
            var restart = Build.Button(root, "RestartButton", root, "RestartButtonClick").gameObject;
            PopupKit.Label(restart, "Label", "Restart");
            // The sprite is added to the restart object, but the collider is only looked up. It is
            // whatever Build.Button left on that object.
            Casino.Set(popup, "_restartButtonSprite", Build.Add<tk2dBaseSprite>(restart));
            Casino.Set(popup, "_restartButtonCollider", restart.GetComponent<Collider>());
            MiniGameKit.LevelButton(root, "EndBackButton", LevelId.Gameplay);
        }
    }

    // The parts both mini-game scenes and their popups share.
    internal static class MiniGameKit
    {
        /// <summary>
        /// This makes a child LevelChangerButton that loads the given level and carries a "Back"
        /// label. It returns the button so callers can move it or hand it on.
        /// </summary>
        public static LevelChangerButton LevelButton(GameObject parent, string name, LevelId level)
        {
            var button = Build.Child<LevelChangerButton>(parent, name);
            Build.Set(button, "_levelId", level);
            PopupKit.Label(button.gameObject, "Label", "Back");
            return button;
        }

        public static Camera Camera(GameObject root)
        {
            // The "MainCamera" tag lets Camera.main find this camera. It sits 10 units behind the
            // origin and carries a tk2dCamera.
            var camera = Build.Child<UnityEngine.Camera>(root, "GameCamera");
            camera.gameObject.tag = "MainCamera";
            camera.transform.localPosition = new Vector3(0, 0, -10);
            Build.Add<tk2dCamera>(camera.gameObject);
            return camera;
        }

        // What the mini-game controller reads: the countdown, three fail marks ("X"), the character's place; the back button (and key).
        public static void Parts(SceneBuilder scene, GameObject root, AbstractMiniGameController controller)
        {
            var countDown = PopupKit.Label(root, "CountDown", "");
            // The countdown label starts fully transparent.
            countDown.alpha = 0;
            Casino.Set(controller, "_countDownLabel", countDown);
            var fails = new List<MiniGameFailView>();
            for (var i = 0; i < 3; i++)
            {
                // Fail1, Fail2 and Fail3 are made under the controller's own fails view, and each
                // shows "X" inside its fail object.
                var fail = Build.Child<MiniGameFailView>(((MiniGameFailsView)Build.Get(controller, "_failsView")).gameObject, "Fail" + (i + 1));
                PopupKit.Label((GameObject)Build.Get(fail, "_failObj"), "Label", "X");
                fails.Add(fail);
            }
            // The finished list of three fail views is handed to the fails view once the loop is
            // done.
            Build.Set(Build.Get(controller, "_failsView"), "_failViews", fails);
            var back = LevelButton(root, "BackButton", LevelId.Gameplay);
            // This moves the shared back button to the upper left, at x -2.3 and y 4.3.
            back.transform.localPosition = new Vector3(-2.3f, 4.3f, 0);
            Casino.Set(controller, "_backButton", back.gameObject);
            // Registering the installer with the scene means SceneBuilder.Run passes it to the
            // SceneContext. The installer gets the back button's tk2dUIItem and a null close-app
            // button.
            var installer = scene.Installer<BackButtonInstaller>(root);
            Casino.Set(installer, "_backButton", back.GetComponent<tk2dUIItem>());
            Casino.Set(installer, "_closeAppButton", null);
        }
    }
}
