/*
 * Puts the localized text of _key into every listed label on each language change. Arabic text is
 * shaped with ArabicFixer, reversed and shown right to left.
 */
using System.Collections.Generic;
using ArabicSupport;
using TMPro;
using UnityEngine;

namespace Localization
{
    public class LocalizationLabel : AbstractLocalizedObjects
    {
        private const string ArabicLanguageCode = "ar";

        [SerializeField]
        protected string _key;

        [SerializeField]
        protected List<TextMeshPro> _labels = new List<TextMeshPro>();

        protected override void Refresh(string languageCode)
        {
            string text = localizationController.GetText(_key);
            bool isArabic = languageCode == ArabicLanguageCode;
            if (isArabic)
            {
                text = ArabicFixer.Fix(text, false, false).ArabicReverseText();
            }

            _labels.ForEach(a =>
            {
                a.isRightToLeftText = isArabic;
                a.text = text;
            });
        }
    }
}
