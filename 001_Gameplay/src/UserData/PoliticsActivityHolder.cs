/*
 * Ties the shared activity logic to the Politics save slot and settings list. The level's actions
 * are the entry whose LevelId matches CurrentLevel.
 */
using System.Linq;
using GameSettings;
using Zenject;

namespace UserData
{
	public class PoliticsActivityHolder : AbstractUserActivityHolder
	{
		protected override UserActivityType _activityType => UserActivityType.Politics;
		protected override Saves.UserActivityValue _activity => _user.Politics;
		protected override LevelingAction _levelingAction => _settings.PoliticsUserActivityActionsList.Actions.FirstOrDefault(a => a.LevelId == CurrentLevel);
		/// <summary>
		/// The maximum level equals the number of configured entries.
		/// </summary>
		protected override int _maxLevel => _settings.PoliticsUserActivityActionsList.Actions.Count;
	}
}
