// The Gym scene: two hand buttons to tap while lit, before the lit one's time runs out.
using System.Collections.Generic;
using MiniGames.Gym;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        private static void BuildGym(SceneBuilder scene)
        {
            scene.Music("music_gym");
            var root = scene.Root("Gym");
            MiniGameKit.Camera(root);
            var controller = Host.Build.Child<GymSceneController>(root, "GymSceneController");
            MiniGameKit.Parts(scene, root, controller);

            var hands = new List<GymHandButton> { HandButton(root, "GymHandLeft"), HandButton(root, "GymHandRight") };
            Host.Build.Set(controller, "_handButtons", hands);
            // the tutorial lights the second hand first and points at its bar
            Casino.Set(controller, "_buttonUiItem", hands[1].GetComponent<tk2dUIItem>());
            Casino.Set(controller, "_buttonGameObject", hands[1].gameObject);
            Casino.Set(controller, "_progressBarGameObject", ((tk2dUIProgressBar)Host.Build.Get(hands[1], "_progressBar")).gameObject);
            Casino.Set(scene.Installer<GymInstaller>(root), "_gymSceneController", controller);
        }

        // A hand button: its lit state shows "Lift <side>!", its bar the time left.
        private static GymHandButton HandButton(GameObject root, string name)
        {
            var hand = Host.Build.Child<GymHandButton>(root, name);
            var lit = (GameObject)Host.Build.Get(hand, "_activatedObj");
            lit.SetActive(false);
            PopupKit.Label(lit, "Label", "Lift " + name.Substring(7).ToLower() + "!");
            return hand;
        }
    }
}
