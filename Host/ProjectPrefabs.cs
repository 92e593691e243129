// Prefabs handed to the project installer (load screen, store connection screen, popup manager, tutorial) and the sound object.
using InAppPurchasing;
using Tutorial;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        private static void RegisterProject()
        {
            Builders["Loadscreen"] = holder => Build.Add<LoadscreenManager>(Root(holder, "Loadscreen")).gameObject;
            Builders["InAppScreenCamera"] = holder => Build.Add<InAppController>(Root(holder, "InAppScreenCamera")).gameObject;
            Builders["PopupManager"] = holder => Build.Add<PopupManager>(Root(holder, "PopupManager")).gameObject;
            Builders["Sounds/SoundItemPoolObject"] = holder => Build.Add<SoundsFramework.SoundItemPoolObject>(Root(holder, "SoundItemPoolObject")).gameObject;
            Builders["TutorialController"] = holder => Build.Add<TutorialController>(Root(holder, "TutorialController")).gameObject;
        }
    }
}
