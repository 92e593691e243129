/*
 * Ties the shared activity logic to the ShowBusiness save slot and settings list. Actions are the
 * entry whose LevelId matches CurrentLevel.
 */
using System.Linq;
using GameSettings;
using Zenject;

namespace UserData
{
	public class ShowBusinessActivityHolder : AbstractUserActivityHolder
	{
		protected override UserActivityType _activityType => UserActivityType.ShowBusiness;
		protected override Saves.UserActivityValue _activity => _user.ShowBusiness;
		protected override LevelingAction _levelingAction => _settings.ShowBusinessUserActivityActionsList.Actions.FirstOrDefault(a => a.LevelId == CurrentLevel);
		/// <summary>
		/// The maximum level equals the number of configured entries.
		/// </summary>
		protected override int _maxLevel => _settings.ShowBusinessUserActivityActionsList.Actions.Count;
	}
}
