// The Karaoke scene: notes move along the strings (z from 40 to -2) through the trigger (z about 2 to 8.5);
// the game camera looks along z, so a tap on a note's screen point hits it (the trigger ignores raycasts).
using MiniGames.Karaoke;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        private static void BuildKaraoke(SceneBuilder scene)
        {
            // Uses the same music track as the gym.
            scene.Music("music_gym");
            var root = scene.Root("Karaoke");
            var camera = MiniGameKit.Camera(root);
            // The UI camera is a separate tk2dCamera child; the game camera from MiniGameKit is
            // the one handed to the input and the installer.
            var uiCamera = Host.Build.Child<tk2dCamera>(root, "UiCamera");
            var controller = Host.Build.Child<KaraokeGameController>(root, "KaraokeGameController");
            MiniGameKit.Parts(scene, root, controller);

            var trigger = Host.Build.Child<BoxCollider>(root, "Trigger");
            trigger.isTrigger = true;
            // Layer 2 is Unity's built-in Ignore Raycast layer, and the x scale of 10 stretches
            // the trigger 10 units wide.
            trigger.gameObject.layer = 2;
            trigger.transform.localScale = new Vector3(10, 1, 1);
            Casino.Set(controller, "_uiCamera", uiCamera);
            Casino.Set(controller, "_notePrefab", Prefabs.Get("Karaoke/Note"));
            Casino.Set(controller, "_stringPrefab", Prefabs.Get("Karaoke/String"));
            Casino.Set(controller, "_stringsParent", Host.Build.Go("Strings", root).transform);
            // The controller gets the trigger's transform, not the collider.
            Casino.Set(controller, "_triggerCollider", trigger.transform);
            ((GameObject)Host.Build.Get(controller, "_tutorialShadow")).SetActive(false);

            var input = Host.Build.Child<KaraokeCamera>(root, "KaraokeCamera");
            Casino.Set(input, "_camera", camera);
            // A mask of 1 selects layer 0 only, the default layer, so raycasts never hit the
            // trigger on layer 2.
            Host.Build.Set(input, "_layerMask", (LayerMask)1);
            var installer = scene.Installer<KaraokeInstaller>(root);
            Casino.Set(installer, "_karaokeGameController", controller);
            Casino.Set(installer, "_gameCamera", camera);
            Casino.Set(installer, "_karaokeCamera", input);
        }
    }

    public static partial class Prefabs
    {
        private static void RegisterKaraoke()
        {
            Builders["Karaoke/Note"] = holder =>
            {
                var note = Build.Add<KaraokeNote>(Root(holder, "Note"));
                // The collider is added and stored as _collider; the next line fetches that same
                // BoxCollider and sizes it 0.6 by 0.6 in x and y.
                Casino.Set(note, "_collider", Build.Add<BoxCollider>(note.gameObject));
                note.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1);
                return note.gameObject;
            };
            // A string: its notes' way and, below it (y -3), its button, which plays the note in the trigger.
            Builders["Karaoke/String"] = holder =>
            {
                var line = Build.Add<KaraokeString>(Root(holder, "String"));
                var button = Build.Add<BoxCollider>(line.gameObject);
                // The string's collider is its button, offset 3 units below the line and 0.6 wide.
                button.center = new Vector3(0, -3, 0);
                button.size = new Vector3(0.6f, 1, 1);
                ((Transform)Build.Get(line, "_startWp")).localPosition = new Vector3(0, 0, 40);
                ((Transform)Build.Get(line, "_endWp")).localPosition = new Vector3(0, 0, -2);
                // The active button object gets a "Sing!" label.
                PopupKit.Label((GameObject)Build.Get(line, "_activeButtonObj"), "Label", "Sing!");
                return line.gameObject;
            };
        }
    }
}
