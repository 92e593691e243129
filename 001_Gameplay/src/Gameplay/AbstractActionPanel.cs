/*
 * Base for panels bound to a single user action. Zenject passes the action type, activity type and
 * action object through InjectionParams, and subclasses use them to build localized text.
 * PulseAnimation briefly pulses the button to draw attention to it.
 */
using DG.Tweening;
using GameSettings;
using Localization;
using tk2dRuntime.TileMap;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Gameplay
{
	public abstract class AbstractActionPanel : AbstractScreenPanel
	{
		private const string ActionDescriptionFormat = "UserAction.{0}.{1}";

		[Inject] protected readonly ILocalizationController _localization;
		
		[SerializeField] private Transform _buttonTransform;
		
		public AbstractAction AbstractAction
		{
			get;
			private set;
		}
		
		protected UserActionType _actionType;
		protected UserActivityType _activityType;

		[Inject]
		private void InjectionParams (UserActionType actionType, UserActivityType activityType, AbstractAction action)
		{
			_actionType = actionType;
			_activityType = activityType;
			AbstractAction = action;
		}
		
		public override void PulseAnimation()
		{
			if ( _buttonTransform == null )
				return;
			
			// Six yoyo loops of 0.3 s make three grow-and-shrink cycles of about 1.8 s. Because
			// the loop count is even, the button ends at its starting scale.
			_buttonTransform.DOScale (Vector3.one * 1.1f, 0.3f).SetEase (Ease.Linear).SetLoops (6, LoopType.Yoyo);
		}

		protected string GetActionDescriptionText ()
		{
			// The key joins the action type name and action id, so type T with id 5 looks up
			// "UserAction.T.5".
			return _localization.GetText (string.Format (ActionDescriptionFormat, _actionType, AbstractAction.Id));
		}
	}
}
