/*
 * Shared levelling logic for an activity track, with subclasses choosing the save slot, the
 * current level's action list and the maximum level. Click actions count clicks in saved action
 * values. When the count reaches the configured target, the completion event fires and
 * CheckCompletingLevel runs. Requirement actions count as done by asking the requirement service
 * instead. Once every action of the level is done, SetLevel advances the level and rebuilds the
 * saved action values for the new level. Each change to saved state is followed by a user save.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Facebook.Unity;
using GameSettings;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace UserData
{
	public abstract class AbstractUserActivityHolder
	{
		[Inject] protected readonly User _user;
		[Inject] protected readonly Settings _settings;
		[Inject] private readonly UserRequirementService _userRequirementService;
		[Inject] private readonly UserWalletService _userWalletService;
		
		[Inject] private readonly Facebook.FacebookAnalytics _facebookAnalytics;
		
		/// <summary>
		/// The subclasses shown compute _levelingAction from CurrentLevel on each read, so it
		/// follows level changes made by SetLevel.
		/// </summary>
		protected abstract UserActivityType _activityType { get; }
		protected abstract Saves.UserActivityValue _activity { get; }
		protected abstract LevelingAction _levelingAction { get; }
		protected abstract int _maxLevel { get; }

		public event Action<UserActivityType> OnLevelUp = activityType => { };
		public event Action<UserActivityType, string> OnClickAction = (activityType, actionId) => { };
		public event Action<UserActivityType, string> OnCompleteAction = (activityType, actionId) => { };
		
		public int CurrentLevel => _activity.CurrentLevel;

		/// <summary>
		/// Returns 0 when nothing is saved for the id.
		/// </summary>
		public int GetActionSavedClicksCount(string id) => _activity.Actions.FirstOrDefault(a => a.Id == id)?.ClicksCount ?? 0;

		public void ActionClick(string actionId)
		{
			var actionValue = _activity.Actions.FirstOrDefault(a => a.Id == actionId);
			
			// Unknown ids and already completed actions are ignored, so the count never goes past
			// the target.
			if (actionValue == null || IsActionCompleted(actionValue))
				return;

			actionValue.ClicksCount += 1;

			_user.Save();
			OnClickAction(_activityType, actionId);

			// Only the click that reaches the target goes on. Example: with a target of 3, the
			// click that moves the count from 2 to 3 logs the event, raises OnCompleteAction and
			// checks the level.
			if (IsActionCompleted(actionValue) == false)
				return;
			_facebookAnalytics.LogEvent("QuestComplete");
			OnCompleteAction(_activityType, actionId);

			CheckCompletingLevel();
		}

		public string GetCurrentActionId() => _levelingAction.Actions.FirstOrDefault(a => IsActionCompleted(a.Id) == false)?.Id;
		public AbstractAction GetCurrentAction() => _levelingAction.Actions.FirstOrDefault(a => IsActionCompleted(a.Id) == false);

		/// <summary>
		/// Any action type other than these two, or an unknown id, counts as not completed, which
		/// keeps the level from completing.
		/// </summary>
		public bool IsActionCompleted(string actionId)
		{
			var action = _levelingAction.Actions.FirstOrDefault(a => a.Id == actionId);
			
			if (action is ProgressiveClickAction)
			{
				var actionValue = _activity.Actions.FirstOrDefault(a => a.Id == actionId);
				return IsActionCompleted(actionValue);
			}
			if (action is RequirementAction)
			{
				var requirementAction = action as RequirementAction;
				return _userRequirementService.CompareRequirement(requirementAction.RequirementType, requirementAction.RequirementLevel);
			}

			return false;
		}
		
		private bool IsActionCompleted(Saves.UserProgressiveActionValue actionValue)
		{
			// Looks up the configured action by the saved value's id. Missing or non-click actions
			// give false.
			var action = _levelingAction.Actions.FirstOrDefault(a => a.Id == actionValue?.Id);

			if (actionValue == null || action == null || (action is ProgressiveClickAction) == false)
				return false;

			return actionValue.ClicksCount >= (action as ProgressiveClickAction).ClicksCount;
		}

		public void CheckCompletingLevel()
		{
			if (_levelingAction.Actions.Any(a => IsActionCompleted(a.Id) == false))
				return;

			// The level is clamped to the range 1 to _maxLevel. Example: with a max of 5 and a
			// current level of 5, 6 clamps to 5 and the method returns without changing anything.
			var targetLevel = Mathf.Clamp(CurrentLevel + 1, 1, _maxLevel);
			if (targetLevel <= CurrentLevel)
				return;

			SetLevel(targetLevel);
			OnLevelUp(_activityType);
		}

		public void SetLevel(int level)
		{
			// The level is set first, so that _levelingAction resolves to the new level's list
			// before the saved values are rebuilt.
			_activity.CurrentLevel = level;

			var actionValuesList = _levelingAction.Actions
				.Where(a => a is ProgressiveClickAction)
				.Select((action) => new Saves.UserProgressiveActionValue(action))
				.ToList();
			// Replaces all previous saved values with new ones, one for each click action of the
			// new level.
			_activity.Actions = new ReadOnlyCollection<Saves.UserProgressiveActionValue>(actionValuesList);

			// Relations level-ups skip the energy refill and the analytics event.
			if (_activityType != UserActivityType.Relations)
			{
				_userWalletService.Energy = _userWalletService.EnergyMaxValue;
				
				_facebookAnalytics.LogEvent(_activityType.ToString(), null, new System.Collections.Generic.Dictionary<string, object>() {
					{"Content ID", level}
				});
			}

			_user.Save();
		}

		public bool RandomEventNeedToShow(string actionId)
		{
			var actionValue = _activity.Actions.FirstOrDefault(a => a.Id == actionId);
			
			if (actionValue == null || IsActionCompleted(actionValue))
				return false;

			// Fires once, only when the stored step equals the current click count. It is then set
			// to -1, and any negative step never fires.
			if (actionValue.RandomEventStep < 0 || (actionValue.RandomEventStep != actionValue.ClicksCount))
				return false;

			actionValue.RandomEventStep = -1;
			_user.Save();
			return true;
		}

		/// <summary>
		/// Sets the current action's clicks to its target, but only when the current action is a
		/// click action.
		/// </summary>
		public void CompleteCurrentAction()
		{
			var actionId = GetCurrentActionId();
			var actionValue = _activity.Actions.FirstOrDefault(a => a.Id == actionId);
			var action = _levelingAction.Actions.FirstOrDefault(a => a.Id == actionValue?.Id);

			if (actionValue == null || IsActionCompleted(actionValue) || action == null || (action is ProgressiveClickAction) == false)
				return;

			actionValue.ClicksCount = (action as ProgressiveClickAction).ClicksCount;

			_user.Save();
			OnClickAction(_activityType, actionId);
			OnCompleteAction(_activityType, actionId);

			CheckCompletingLevel();
		}

		public void ResetCurrentAction()
		{
			var actionId = GetCurrentActionId();
			var actionValue = _activity.Actions.FirstOrDefault(a => a.Id == actionId);
			
			if (actionValue == null || IsActionCompleted(actionValue))
				return;

			// Sets the clicks back to zero and raises only OnClickAction, not completion.
			actionValue.ClicksCount = 0;

			_user.Save();
			OnClickAction(_activityType, actionId);
		}
	}
}
