// The store's screen (InAppScreenCamera): its connecting screen, hidden until a purchase talks to the store.
using System.Collections.Generic;
using InAppPurchasing;
using TMPro;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        private static void CustomizeInAppScreen(GameObject root)
        {
            var screen = (GameObject)Build.Get(root.GetComponent<InAppController>(), "_connectionToStoreScreen");
            screen.name = "ConnectionToStoreScreen";
            screen.SetActive(false);
            var text = Build.Child<TextMeshPro>(screen, "label");
            Build.Set(text.gameObject.AddComponent<InAppConnectionToStoreLabel>(), "_labels", new List<TextMeshPro> { text });
        }
    }
}
