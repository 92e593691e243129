/*
 * Default wallet values for energy, health and happiness, filled by Json.NET.
 */
using Newtonsoft.Json;

namespace GameSettings
{
	public class WalletSettings
	{
		/// <summary>
		/// Json.NET uses this empty constructor and then sets each JsonProperty through its private
		/// setter. A key missing from the file leaves its value at 0.
		/// </summary>
		public WalletSettings()
		{
		}

		[JsonProperty]
		public int EnergyDefaultValue { get; private set; }
		[JsonProperty]
		public int HealthDefaultValue { get; private set; }
		[JsonProperty]
		public int HappinessDefaultValue { get; private set; }
	}
}
