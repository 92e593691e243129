/*
 * JSON-mapped language settings: the default language code, whether to auto-detect the language,
 * and the list of supported codes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Localization.Data
{
	public class LocalizationLanguagesSettingsData
	{
		[JsonProperty]
		public string DefaultLanguageCode { get; set; }

		[JsonProperty]
		public bool AutoDetectLanguage { get; set; }

		[JsonProperty]
		public List<string> SupportedLanguages { get; set; }
	}
}
