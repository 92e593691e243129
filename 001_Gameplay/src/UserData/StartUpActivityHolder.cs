/*
 * Ties the shared activity logic to the StartUp save slot and settings list. Actions are the entry
 * whose LevelId matches CurrentLevel.
 */
using System.Linq;
using GameSettings;
using Zenject;

namespace UserData
{
	public class StartUpActivityHolder : AbstractUserActivityHolder
	{
		protected override UserActivityType _activityType => UserActivityType.StartUp;
		protected override Saves.UserActivityValue _activity => _user.StartUp;
		protected override LevelingAction _levelingAction => _settings.StartUpUserActivityActionsList.Actions.FirstOrDefault(a => a.LevelId == CurrentLevel);
		/// <summary>
		/// The maximum level equals the number of configured entries.
		/// </summary>
		protected override int _maxLevel => _settings.StartUpUserActivityActionsList.Actions.Count;
	}
}
