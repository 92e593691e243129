/*
 * Texts of the current language, read from Resources: the languages settings
 * (Localization/Settings/LanguagesSettings.json, a LocalizationLanguagesSettingsData) and one
 * LocalizationLanguage per language (Localization/Text/<code>.json). The language is the one saved
 * in PlayerPrefs, else the device language when auto-detect is on and it is supported, else the
 * default. A missing key reads as the key itself; a localized prefab's key holds its Resources path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Localization.Data;
using Newtonsoft.Json;
using UnityEngine;

namespace Localization
{
    public class LocalizationController : ILocalizationController
    {
        private readonly LocalizationLanguagesSettingsData _settings;

        /// <summary>
        /// Key-to-text map of the current language; SetLanguage replaces the whole map.
        /// </summary>
        private Dictionary<string, string> _texts = new Dictionary<string, string>();

        public event Action<string> OnLocalizationChange = languageCode => { };

        public string CurrentLanguageCode { get; private set; } = LocalizationConsts.UnknownLanguageCode;

        public LocalizationController()
        {
            // Settings must load first, since PickLanguage and IsSupported read them.
            _settings = Load<LocalizationLanguagesSettingsData>(LocalizationConsts.LanguagesSettingsFile);
            SetLanguage(PickLanguage());
        }

        public string GetText(string key)
        {
            // e.g. a missing "Common.Ok" gives back "Common.Ok"; a null key gives null.
            return key != null && _texts.TryGetValue(key, out var text) ? text : key;
        }

        public bool HasText(string key)
        {
            return key != null && _texts.ContainsKey(key);
        }

        public GameObject GetGameObject(string key)
        {
            // The key's text is taken as a Resources path; a key with no text gives null instead
            // of a load by the key itself.
            return HasText(key) ? Resources.Load<GameObject>(GetText(key)) : null;
        }

        public void LocalizationChange(string languageCode)
        {
            // Unsupported or empty codes are ignored: nothing is loaded, saved or raised.
            if (!IsSupported(languageCode))
            {
                return;
            }

            SetLanguage(languageCode);
            // Saved so that PickLanguage chooses it on the next launch; the event fires after the
            // texts are swapped, so listeners read the new language.
            PlayerPrefs.SetString(LocalizationConsts.SavedLanguageCodePrefs, languageCode);
            PlayerPrefs.Save();
            OnLocalizationChange(languageCode);
        }

        private string PickLanguage()
        {
            // A saved choice wins over the device language.
            var savedCode = PlayerPrefs.GetString(LocalizationConsts.SavedLanguageCodePrefs, string.Empty);
            if (IsSupported(savedCode))
            {
                return savedCode;
            }

            // Two-letter ISO code of the UI culture, e.g. "de" for German, which is then checked
            // against SupportedLanguages.
            var deviceCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (_settings.AutoDetectLanguage && IsSupported(deviceCode))
            {
                return deviceCode;
            }

            // The default is returned without an IsSupported check.
            return _settings.DefaultLanguageCode;
        }

        private bool IsSupported(string languageCode)
        {
            return !string.IsNullOrEmpty(languageCode) && _settings.SupportedLanguages.Contains(languageCode);
        }

        private void SetLanguage(string languageCode)
        {
            // TextLocalizationFolder is a format string that takes the language code.
            var language = Load<LocalizationLanguage>(string.Format(LocalizationConsts.TextLocalizationFolder, languageCode));
            // A missing language file leaves an empty map, so GetText returns keys, yet
            // CurrentLanguageCode still changes.
            _texts = language?.TextValues ?? new Dictionary<string, string>();
            CurrentLanguageCode = languageCode;
        }

        private static T Load<T>(string path)
        {
            // Passing null to ChangeExtension strips the extension, e.g.
            // "Localization/Text/en.json" becomes "Localization/Text/en", since Resources.Load
            // takes paths without one.
            var asset = Resources.Load<TextAsset>(Path.ChangeExtension(path, null));
            return asset == null ? default : JsonConvert.DeserializeObject<T>(asset.text);
        }
    }
}
