/*
 * Button showing one achievement's active step: its description, its progress, and a reward
 * button. Service events for this achievement trigger a full Refresh or, for progress changes,
 * only a relabel of the progress text. The active step is found by matching the service's active
 * state id against the achievement's levels. Clicking marks that step's reward as received and
 * adds the step reward to the wallet money.
 */
using System.Linq;
using GameSettings;
using Localization;
using tk2dRuntime.TileMap;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;
using Saves = UserData.Saves;

namespace Gameplay
{
	public class AchivementPanel : AbstractButton
	{
		[Inject] private readonly ILocalizationController _localizationController; 
		[Inject] private readonly UserWalletService _userWalletService;  
		[Inject] private readonly AchivementsService _achivementsService; 
		
		[SerializeField] private tk2dBaseSprite _bgSprite;
		[SerializeField] private tk2dBaseSprite _iconSprite;
		[SerializeField] private tk2dBaseSprite _rewardButtonSprite; 
		[SerializeField] private TextMeshPro _descriptionLabel;
		[SerializeField] private TextMeshPro _rewardButtonLabel;
		[SerializeField] private TextMeshPro _progressLabel;

		private Achivement _achivement;

		private Saves.UserAchivement _achivementSave;

		private readonly Color BgColorGreen = new Color (0.76f, 0.88f, 0.6f);
		private readonly Color BgColorGray = new Color (0.89f, 0.89f, 0.83f);

		public AchivementId AchivementId
		{
			get { return _achivement.Id; }
		}
		
		protected override void OnEnable ()
		{
			base.OnEnable ();
			_achivementsService.OnAchivementReadyToReceive += AchivementReadyToReceiveHandler;
			_achivementsService.OnAchivementRewardReceived += AchivementRewardReceivedHandler;
			_achivementsService.OnAchivementProgressChanged += AchivementProgressChangedHandler;
			// Refresh returns early until Init has supplied the achievement, so enabling before
			// Init only subscribes.
			Refresh ();
		}
		
		protected override void OnDisable ()
		{
			base.OnDisable ();
			_achivementsService.OnAchivementReadyToReceive -= AchivementReadyToReceiveHandler;
			_achivementsService.OnAchivementRewardReceived -= AchivementRewardReceivedHandler;
			_achivementsService.OnAchivementProgressChanged -= AchivementProgressChangedHandler;
		}
		
		private void AchivementReadyToReceiveHandler (AchivementId achivementId)
		{
			// Every panel receives every achievement event, so each one ignores ids other than its
			// own.
			if ( AchivementId != achivementId )
				return;
			
			Refresh ();
		}

		private void AchivementRewardReceivedHandler (AchivementId achivementId)
		{
			if ( AchivementId != achivementId )
				return;
			
			Refresh ();
		}
		
		private void AchivementProgressChangedHandler (AchivementId achivementId)
		{
			if ( AchivementId != achivementId )
				return;
			
			// A progress change only updates the counter text. Colours, sprites and the collider
			// keep their current state.
			var step = _achivement.Levels.FirstOrDefault (a => a.StepId == _achivementsService.GetAchivementActiveStateId (AchivementId));
			if ( step == null )
				return;
			
			RefreshProgressLabel (step, _achivementsService.IsAchivementStepRewardReceived (AchivementId, step.StepId));
		}
		
		public void Init (Achivement achivement)
		{
			_achivement = achivement;
			// The save is stored once at Init and read later for the progress counter.
			_achivementSave = _achivementsService.GetAchivementSaves (AchivementId);
			Refresh ();
		}
		
		private void Refresh ()
		{
			if ( _achivement == null )
				return;

			var step = _achivement.Levels.FirstOrDefault (a => a.StepId == _achivementsService.GetAchivementActiveStateId (AchivementId));
			// When no level matches the active state id, the panel keeps whatever it showed
			// before.
			if ( step == null )
				return;

			var isStepRewardReceived = _achivementsService.IsAchivementStepRewardReceived (AchivementId, step.StepId);

			var descKey = string.Format ("Achievement.{0}.Desc", _achivement.Id.ToString ());
			_descriptionLabel.text = string.Format (_localizationController.GetText (descKey), step.Count);
			// For a step reward of 100 the button reads "100$" until the reward is received, then
			// shows the localized done text.
			_rewardButtonLabel.text = !isStepRewardReceived ? string.Format ("{0}$", step.Reward.ToString ()) : _localizationController.GetText ("Achivements.Done");
			RefreshProgressLabel (step, isStepRewardReceived);

			// An empty step is drawn gray with an up-arrow icon and cannot be clicked, whatever
			// its reward state.
			if ( _achivementsService.IsAchivementStepEmpty (AchivementId, step.StepId) )
			{
				Collider.enabled = false;
				_bgSprite.color = BgColorGray;
				_iconSprite.SetSprite ("iconSmallArrowUp");
				_rewardButtonSprite.SetSprite ("buttonGray");
			}
			else
			{
				// A non-empty step stays clickable only until its reward has been received.
				Collider.enabled = !isStepRewardReceived;
				_bgSprite.color = BgColorGreen;
				_iconSprite.SetSprite ("iconBadge");
				_rewardButtonSprite.SetSprite (isStepRewardReceived ? "buttonGray" : "buttonGreen");
			}
		}
		
		private void RefreshProgressLabel (AchivementLevel step, bool isStepCompleted)
		{
			// Progress shows as counter out of step count, and is blank once the step is
			// completed.
			_progressLabel.text = !isStepCompleted ? string.Format (_localizationController.GetText ("Achivements.Progress"), _achivementSave.Counter.ToString (), step.Count) : string.Empty;
		}
		
		protected override void ButtonAction ()
		{
			var step = _achivement.Levels.FirstOrDefault (a => a.StepId == _achivementsService.GetAchivementActiveStateId (AchivementId));
			if ( step == null )
				return;
			
			// The service is updated first, and then the step reward is added to the money
			// balance.
			_achivementsService.RewardReceived (AchivementId, step.StepId);
			_userWalletService.Money += step.Reward;
		}
	}
}
