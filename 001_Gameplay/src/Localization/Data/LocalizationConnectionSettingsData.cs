/*
 * JSON-mapped connection settings: an API key and a sheet name for a spreadsheet source.
 */
using Newtonsoft.Json;

namespace Localization.Data
{
	public class LocalizationConnectionSettingsData
	{
		[JsonProperty]
		public string SpreadsheetApiKey = string.Empty;

		[JsonProperty]
		public string SpreadsheetSheetName = string.Empty;
	}
}
