/*
 * Base class for one mini-game scene. On Awake it logs a start analytics event, builds the state
 * table and spawns the user's character, and on Start it enters the start state. SwitchState looks
 * up a handler keyed by MiniGameState, sets CurrentGameState, runs the virtual handler and then
 * raises OnGameStateChanged, so subclasses add behaviour by overriding the four state methods. A
 * tutorial runs as a list of steps: StartTutorial launches the first step and listens to the
 * tutorial controller, and each reported completion starts the step whose id is one higher. When
 * the list empties, the persisted first-start flag is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Character;
using DG.Tweening;
using UnityEngine;
using UserData;
using Zenject;

namespace MiniGames
{
	public abstract class AbstractMiniGameController : MonoBehaviour
	{
		#region Params

		/// <summary>
		/// Starts as an empty delegate so SwitchState can raise it without a null check.
		/// </summary>
		public event Action OnGameStateChanged = () => {};
		
		[Inject] protected readonly DiContainer _DiContainer;
		[Inject] protected readonly IDebugService _debugService;
		[Inject] protected readonly LevelChanger _levelChanger;
		[Inject] protected readonly Facebook.FacebookAnalytics _facebookAnalytics;
		[Inject] protected readonly MiniGamesService _miniGamesService;
		[Inject] protected readonly UserPersonalityService _userPersonalityService;
		[Inject] protected readonly PersonLookFactory _personLookFactory;
		[Inject] protected readonly Localization.ILocalizationController _localizationController;
		[Inject] protected readonly Tutorial.TutorialController _tutorialController;
		[Inject] protected readonly Tutorial.TutorialStepFactory _tutorialStepFactory;
		[Inject] protected readonly AdvertismentController _advertismentController;

		[SerializeField] private TMPro.TextMeshPro _countDownLabel;
		[SerializeField] protected MiniGameFailsView _failsView;
                
		[SerializeField] private Transform _characterWp;
		[SerializeField] private RuntimeAnimatorController _maleAnimatorController;
		[SerializeField] private RuntimeAnimatorController _femaleAnimatorController;

		/// <summary>
		/// Filled in Awake, so SwitchState called before Awake would hit a null dictionary.
		/// </summary>
		private Dictionary<MiniGameState, Action> _states;
		protected CharacterLoader _characterLoader;
		
		public MiniGameState CurrentGameState { get; protected set; }

		/// <summary>
		/// Id of the step that is running; it is read through CurrentTutorialStep, which hides it
		/// outside tutorial mode.
		/// </summary>
		private int _currentTutorialStep;
		/// <summary>
		/// Steps not yet finished. The first step is removed as soon as it starts, and later steps
		/// are removed when their completion is reported.
		/// </summary>
		private List<Tutorial.AbstractTutorialStep> _tutorialSteps;
		private const int AdsShowRate = 3;
		/// <summary>
		/// Static, so the count is shared by every controller instance and carries over from one
		/// mini-game to the next.
		/// </summary>
		private static int _adsCounter;
		
		/// <summary>
		/// True until the tutorial has been completed once, when CompleteTutorial stores false;
		/// each subclass supplies its own prefs key.
		/// </summary>
		protected abstract SerializedPrefsBool _isFirstStartPrefs { get; }
		
		#endregion

		
		/// <summary>
		/// Order matters. The state table must exist before Start calls SwitchState, and overrides
		/// must call base.Awake before relying on _characterLoader.
		/// </summary>
		protected virtual void Awake()
		{
			StartGameEvent();
			
			FillingStates();
			
			_characterLoader = LoadCharacter();
		}
		
		protected virtual void Start()
		{
			SwitchState(MiniGameState.start);
		}

		/// <summary>
		/// Removing a handler that was never added is a no-op for C# events, so this is safe
		/// whether or not a tutorial ran.
		/// </summary>
		private void OnDestroy()
		{
			_tutorialController.OnCompleteStep -= CompleteStepHandler;
		}
		
		#region States

		private void FillingStates()
		{
			_states = new Dictionary<MiniGameState, Action>
			{
				{ MiniGameState.start, StartState },
				{ MiniGameState.game, GameState },
				{ MiniGameState.win, WinState },
				{ MiniGameState.loose, LooseState }
			};
		}

		protected virtual void StartState()
		{
		}

	    protected virtual void GameState()
	    {
		}
	    
	    protected virtual void WinState()
        {
	    }

	    protected virtual void LooseState()
        {
	    }

		/// <summary>
		/// With no label assigned it jumps straight to the game state, skipping the countdown and
		/// the callback. Otherwise a 3-second tween drives the value from 3 to 0, and CeilToInt
		/// shows 2.4 as "3" and 0.3 as "1". When the tween completes, the label shows "start!" and
		/// the callback runs.
		/// </summary>
		protected void CountDownStart(Action callback)
		{
			if (_countDownLabel == null)
			{
				SwitchState(MiniGameState.game);
				return;
			}
			
			_countDownLabel.SetAlpha(1, 0);
			
			DOTween.To(() => 3f, value =>
			{
				_countDownLabel.text = Mathf.CeilToInt(value).ToString();
			}, 0, 3f).OnComplete(() =>
			{
				_countDownLabel.text = "start!";
				_countDownLabel.SetAlpha(0, 1).SetDelay(0.5f);
				
				callback?.Invoke();
			});
		}
		
		#endregion

		
		/// <summary>
		/// Only a finished round (win or loose) can be restarted; calls in the start or game state
		/// are ignored.
		/// </summary>
		public void Restart()
		{
			if (CurrentGameState == MiniGameState.loose || CurrentGameState == MiniGameState.win)
			{
				SwitchState(MiniGameState.start);
			}
		}
		
		/// <summary>
		/// Unknown states are ignored. The state is set before the handler runs, so the handler and
		/// subscribers see the new value. A handler that itself calls SwitchState has its nested
		/// change announced before the outer OnGameStateChanged fires.
		/// </summary>
		public void SwitchState(MiniGameState gameState)
		{
			if (_states.ContainsKey(gameState))
			{
				Action state = _states[gameState];
				_debugService.Log($"Switch game state to {gameState.ToString()}" , Color.cyan);
				
				CurrentGameState = gameState;
				
				state();
				OnGameStateChanged();
			}
		}

		/// <summary>
		/// Does nothing when no fails view is assigned.
		/// </summary>
		protected virtual void RefreshFailsCounter(int failsCount)
		{
			if (_failsView == null)
			{
				return;
			}
			
			_failsView.SetFailsCount(failsCount);
		}
		
		#region Character

		/// <summary>
		/// Returns null when no spawn point is set or the user has no person yet, so subclasses
		/// must allow _characterLoader to be null. The prefab is picked by sex and created through
		/// the DI container so its fields get injected.
		/// </summary>
		protected virtual CharacterLoader LoadCharacter()
		{
			if (_characterWp == null || !_userPersonalityService.IsUserPersonCreated)
			{
				return null;
			}

			CharacterLoader characterLoader = _DiContainer.InstantiatePrefabForComponent<CharacterLoader>(
				_personLookFactory.GetCharacterPrefab(_userPersonalityService.UserPerson.Sex));

			characterLoader.Load(_userPersonalityService.UserPerson.PersonLook);

			// SetParent keeps the world transform by default, so local position and scale are
			// reset afterwards to sit exactly on the spawn point.
			characterLoader.transform.SetParent(_characterWp);
			characterLoader.transform.localPosition = Vector3.zero;
			characterLoader.transform.localScale = Vector3.one;

			RuntimeAnimatorController animatorController = _userPersonalityService.UserPerson.Sex == Sex.Male
				? _maleAnimatorController
				: _femaleAnimatorController;

			// With no controller assigned for that sex, the prefab's own animator controller is
			// kept.
			if (animatorController != null)
			{
				characterLoader.Animator.runtimeAnimatorController = animatorController;
			}

			return characterLoader;
		}
		
		#endregion

		
		#region FacebookEvent

		private void StartGameEvent()
		{
			// Every mini-game event carries the current level as MinigameId.
			_facebookAnalytics.LogEvent("PlayMinigame", parameters: new Dictionary<string, object>
			{ { "MinigameId", _levelChanger.CurrentLevel.ToString() } });
		}

		protected void WinGameEvent()
		{
			_facebookAnalytics.LogEvent("WinMinigame", parameters: new Dictionary<string, object>
			{ { "MinigameId", _levelChanger.CurrentLevel.ToString() } });
		}

		protected void LoseGameEvent()
		{
			_facebookAnalytics.LogEvent("LoseMinigame", parameters: new Dictionary<string, object>
			{ { "MinigameId", _levelChanger.CurrentLevel.ToString() } });
		}
		
		#endregion

		#region Tutorial

		public bool IsTutorialMode { get; protected set; }
		
		public int CurrentTutorialStep => IsTutorialMode ? _currentTutorialStep : -1;

		/// <summary>
		/// GetTutorialSteps must return at least one step, or indexing [0] throws. The handler is
		/// subscribed before the first step starts, so a completion reported during StartStep is
		/// still caught.
		/// </summary>
		protected void StartTutorial()
		{
			IsTutorialMode = true;
			_tutorialController.TutorialCamera.Show();
			_tutorialSteps = GetTutorialSteps();
			OnTutorialStart();
			
			_tutorialController.OnCompleteStep +=CompleteStepHandler;
			var step = _tutorialSteps[0];
			
			_currentTutorialStep = step.StepId;
			step.StartStep();
			_tutorialSteps.Remove(step);
		}
		
		/// <summary>
		/// Hears every completion from the shared tutorial controller. It removes all steps with
		/// that id, then starts the step with id + 1, so completing 3 starts 4. If no such step
		/// exists, nothing starts until another completion arrives.
		/// </summary>
		private void CompleteStepHandler(int stepId)
		{
			_tutorialSteps.RemoveAll(a => a.StepId == stepId);

			if (_tutorialSteps.IsNullOrEmpty())
			{
				CompleteTutorial();
				return;
			}

			var nextStep = _tutorialSteps.FirstOrDefault(a => a.StepId == stepId + 1);
			if (nextStep == null)
			{
				return;
			}
			
			nextStep.StartStep();
			_currentTutorialStep = nextStep.StepId;
		}

		/// <summary>
		/// IsTutorialMode stays true here; resetting it is left to OnTutorialEnd overrides. Storing
		/// false in the prefs flag lets subclasses skip the tutorial on later launches.
		/// </summary>
		private void CompleteTutorial()
		{
			_tutorialController.OnCompleteStep -= CompleteStepHandler;
			_tutorialController.TutorialCamera.Hide();
			_isFirstStartPrefs.Value = false;
			OnTutorialEnd();
		}

		/// <summary>
		/// Subclasses that call StartTutorial must override this with at least one step.
		/// </summary>
		protected virtual List<Tutorial.AbstractTutorialStep> GetTutorialSteps()
		{
			return new List<Tutorial.AbstractTutorialStep>();
		}
		
		protected virtual void OnTutorialStart()
		{ }

		protected virtual void OnTutorialEnd()
		{ }

		#endregion
		
		/// <summary>
		/// Skipped in tutorial mode. Each call increments the shared counter. Calls 1 and 2 return
		/// early, and call 3 resets it to 0 and tries a forced rewarded ad. If that call returns
		/// false, it tries an interstitial instead.
		/// </summary>
		protected void TryShowAds()
		{
			if (IsTutorialMode)
			{
				return;
			}
			
			_adsCounter++;

			if (_adsCounter < AdsShowRate)
			{
				return;
			}

			_adsCounter = 0;

			if (_advertismentController.ShowForced(Advertisment.AdType.Rewarded)  || _advertismentController.ShowForced(Advertisment.AdType.Interstitial))
			{
				_adsCounter = 0;
			}
		}
	}
}
