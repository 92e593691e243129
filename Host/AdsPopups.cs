// The ads area's popup: the data-use consent (Agree or Disagree, then a close that reports the answer).
using System.Collections.Generic;
using Advertisment;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// Builds the consent popup on its root: a start page with the agree and disagree buttons
        /// wired to the popup's handlers, and one hidden page for each answer.
        /// </summary>
        private static void PopupAppodealAskForConsent(GameObject root)
        {
            var popup = root.GetComponent<AppodealConsentPopupManager>();
            Build.Label(root, "Title", "Popup.AppodealAskForConsent.Title");
            var start = Build.Go("StartPage", root);
            PopupKit.Label(start, "Text", "May we use your data to show you ads?");
            // The caption is set as plain TextMeshPro text, not through a localization key.
            Build.Button(start, "AgreeButton", root, "AgreeButtonClick").gameObject.AddComponent<TMPro.TextMeshPro>().text = "Agree";
            Build.Button(start, "DisagreeButton", root, "DisagreeButtonClick").gameObject.AddComponent<TMPro.TextMeshPro>().text = "Disagree";
            // Each of the three page lists holds a single page object.
            Build.Set(popup, "_startPageObjs", new List<GameObject> { start });
            Build.Set(popup, "_agreePageObjs", new List<GameObject> { ConsentPage(root, popup, "Agree", "Thank you: ads will suit you.") });
            Build.Set(popup, "_disagreePageObjs", new List<GameObject> { ConsentPage(root, popup, "Disagree", "Ads will not use your data.") });
            // The popup's own close button reports the choice too (disagree when none was made).
            PopupKit.Wire(PopupKit.Part(popup, "_closeButton"), "ConsentCloseButton", popup, "ClosePopup");
        }

        private static GameObject ConsentPage(GameObject root, AppodealConsentPopupManager popup, string name, string text)
        {
            // Made inactive, so only the start page is visible at first.
            var page = Build.Go(name + "Page", root, false);
            PopupKit.Label(page, "Text", text);
            // Its continue button calls ClosePopup, the same handler as the popup's close button.
            PopupKit.Wire(PopupKit.Ok(page, "x").gameObject, name + "ContinueButton", popup, "ClosePopup");
            return page;
        }
    }
}
