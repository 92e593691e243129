/*
 * JSON-mapped popup entry that pairs a PopupId with its Resources path.
 */
using Newtonsoft.Json;

public sealed class PopupData
{
	[JsonProperty]
	public PopupId PopupId { get; private set; }
	[JsonProperty]
	public string ResourcesPath { get; private set; }
}
