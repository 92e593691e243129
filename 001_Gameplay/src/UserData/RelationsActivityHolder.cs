/*
 * Ties the shared activity logic to the Relations save slot and settings list. Actions are the
 * entry whose LevelId matches CurrentLevel.
 */
using System.Linq;
using GameSettings;
using Zenject;

namespace UserData
{
	public class RelationsActivityHolder : AbstractUserActivityHolder
	{
		protected override UserActivityType _activityType => UserActivityType.Relations;
		protected override Saves.UserActivityValue _activity => _user.Relations;
		protected override LevelingAction _levelingAction => _settings.RelationsUserActivityActionsList.Actions.FirstOrDefault(a => a.LevelId == CurrentLevel);
		/// <summary>
		/// The maximum level is one less than the number of configured entries.
		/// </summary>
		protected override int _maxLevel => _settings.RelationsUserActivityActionsList.Actions.Count - 1;
	}
}
