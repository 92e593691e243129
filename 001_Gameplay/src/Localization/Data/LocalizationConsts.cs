/*
 * Shared string constants for localization: the key for the saved language preference, a fallback
 * language code, and paths to the settings files and text folders.
 */
namespace Localization.Data
{
    public static class LocalizationConsts
    {
        /// <summary>
        /// A format string with one {0} placeholder that takes a spreadsheet id.
        /// </summary>
        public const string GoogleDocUrl = "https://docs.google.com/spreadsheets/d/{0}";
        public const string SavedLanguageCodePrefs = "SAVED_LANGUAGE_CODE";
        public const string UnknownLanguageCode = "Unknown";
        public const string LanguagesSettingsFile = "Localization/Settings/LanguagesSettings.json";
        public const string ConnectionSettingsFile = "Localization/Settings/ConnectionSettings.json";
        /// <summary>
        /// A folder path pattern whose {0} placeholder must be filled before use.
        /// </summary>
        public const string TextLocalizationFolder = "Localization/Text/{0}";
    }   
}
