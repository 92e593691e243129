// Prefabs handed to the project installer (load screen, store connection screen, popup manager, tutorial) and the sound object.
using InAppPurchasing;
using Tutorial;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// These builders are keyed by exact resource path, so they are checked before any prefix
        /// builder.
        /// </summary>
        private static void RegisterProject()
        {
            Builders["Loadscreen"] = holder => Build.Add<LoadscreenManager>(Root(holder, "Loadscreen")).gameObject;
            Builders["InAppScreenCamera"] = holder =>
            {
                var root = Build.Add<InAppController>(Root(holder, "InAppScreenCamera")).gameObject;
                CustomizeInAppScreen(root);
                return root;
            };
            Builders["PopupManager"] = holder => Build.Add<PopupManager>(Root(holder, "PopupManager")).gameObject;
            Builders["Sounds/SoundItemPoolObject"] = holder => Build.Add<SoundsFramework.SoundItemPoolObject>(Root(holder, "SoundItemPoolObject")).gameObject;
            Builders["TutorialController"] = holder =>
            {
                var tutorial = Build.Add<TutorialController>(Root(holder, "TutorialController"));
                // The tutorial camera's _root object becomes the parent of the text and the
                // shadow. SetParent with false keeps each part's local position rather than its
                // world position.
                var root = (GameObject)Build.Get(tutorial.TutorialCamera, "_root");
                var text = tutorial.TutorialText;
                text.transform.SetParent(root.transform, false);
                // The label, background and continue object are all moved under the text's own
                // root transform.
                var textRoot = (Transform)Build.Get(text, "_rootTransform");
                foreach (var part in new[] { "_label", "_bgSprite" })
                    ((Component)Build.Get(text, part)).transform.SetParent(textRoot, false);
                ((GameObject)Build.Get(text, "_continueObject")).transform.SetParent(textRoot, false);
                // the shadow over the screen: a tap on it goes on from a text step
                Build.Button(root, "TutorialShadow", tutorial.TutorialText.gameObject, nameof(TutorialText.ShadowClick));
                // The whole root is left inactive inside the prefab.
                root.SetActive(false);
                return tutorial.gameObject;
            };
        }
    }
}
