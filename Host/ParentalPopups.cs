// The parental gate popup (Popups/ParentalControl): the three-number question, the ten digits
// (each hides its "Digit" text once picked) and the continue button, locked until the right picks.
using System.Collections.Generic;
using ParentalControl;
using Popups;
using TMPro;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// The Prefabs static constructor runs every nonpublic static method whose name starts with
        /// "Register", and this is one of them. Its exact-path builder is checked before the
        /// "Popups/" prefix builder, so BuildPopup never handles this path.
        /// </summary>
        private static void RegisterParental()
        {
            Builders["Popups/ParentalControl"] = holder =>
            {
                var root = Root(holder, "ParentalControlPopup");
                var popup = Build.Add<PopupScreenWindow>(root);
                // The close button is wired only when the window's _closeButton field holds a
                // Transform.
                if (Build.Get(popup, "_closeButton") is Transform close)
                    Build.Add<PopupCloseButton>(close.gameObject);
                var window = PopupKit.Window(root, null);
                var question = Build.Child<ParentalControlQuestionLabel>(window, "Question");
                Build.Set(question, "_label", PopupKit.Label(question.gameObject, "Text"));
                for (var i = 0; i < 10; i++)
                {
                    var digit = Build.Child<NumericParentalControlButton>(window, "Digit" + i);
                    // Digit i carries the number i and shows "i" while unpicked. Its "(i)" label
                    // starts hidden and is swapped in once the digit is picked: digit 7 shows "7",
                    // then "(7)".
                    Build.Set(digit, "_number", i);
                    Build.Set(digit, "_unpickedObjects", new List<GameObject> { PopupKit.Label(digit.gameObject, "Unpicked", i.ToString()).gameObject });
                    var picked = PopupKit.Label(digit.gameObject, "Picked", "(" + i + ")").gameObject;
                    picked.SetActive(false);
                    Build.Set(digit, "_pickedObjects", new List<GameObject> { picked });
                }
                var next = Build.Child<ParentalControlTransitionButton>(window, "GateContinueButton");
                // The continue button has one locked label and one unlocked label, and each sits
                // in its own one-element list.
                Build.Set(next, "_lockedObjects", new List<GameObject> { PopupKit.Label(next.gameObject, "Locked", "Continue (locked)").gameObject });
                Build.Set(next, "_unlockedObjects", new List<GameObject> { PopupKit.Label(next.gameObject, "Unlocked", "Continue").gameObject });
                return root;
            };
        }
    }
}
