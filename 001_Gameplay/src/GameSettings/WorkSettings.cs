/*
 * Work configuration from JSON. Each WorkSettings entry is one work with an activity type, unlock
 * level and salary. WorksSettings holds the list of them read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

using Gameplay;

namespace GameSettings
{
    public class WorkSettings
	{
		/// <summary>
		/// Values are stored as given. No range is enforced on unlockLevel or salary.
		/// </summary>
		public WorkSettings(string id, UserActivityType userActivityType, int unlockLevel, int salary)
		{
			Id = id;
			UserActivityType = userActivityType;
			UnlockLevel = unlockLevel;
			Salary = salary;
		}

		[JsonProperty]
		public string Id { get; private set; }
		[JsonProperty]
		public UserActivityType UserActivityType { get; private set; }
		[JsonProperty]
		public int UnlockLevel { get; private set; }
		[JsonProperty]
		public int Salary { get; private set; }
	}

	public class WorksSettings
	{
		public WorksSettings(List<WorkSettings> works)
		{
			// Wraps the list without copying it, and a null list throws.
			Works = new ReadOnlyCollection<WorkSettings>(works);
		}

		[JsonProperty]
		public ReadOnlyCollection<WorkSettings> Works { get; private set; }
	}
}
