/*
 * Localized texts and prefabs by key for the current language, with a language switch and a change
 * event carrying the new language code.
 */
using System;
using UnityEngine;

namespace Localization
{
    public interface ILocalizationController
    {
        event Action<string> OnLocalizationChange;

        string CurrentLanguageCode { get; }

        string GetText(string key);

        bool HasText(string key);

        GameObject GetGameObject(string key);

        void LocalizationChange(string languageCode);
    }
}
