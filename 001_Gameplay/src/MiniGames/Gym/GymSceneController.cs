/*
 * Runs the gym reaction mini-game through the base controller's state switches. The start state
 * shows the tutorial on first launch and the difficulty popup otherwise. The picked difficulty
 * sets a per-press countdown, and the game state lights one hand button. Each press or timeout
 * counts as a success or a fail and restarts the countdown; reaching the click count wins and
 * reaching three fails loses, and either result changes the user's health and opens an end popup
 * whose callback restarts the game. Hand buttons read TimerProgress every frame, so _difficulty
 * must be set before any button is activated.
 */
using System.Collections.Generic;
using Character;
using DG.Tweening;
using GameSettings;
using Tutorial;
using UnityEngine;
using Zenject;

namespace MiniGames.Gym
{
    public class GymSceneController : AbstractMiniGameController
    {
        /// <summary>
        /// Fail compares after incrementing, so the third fail loses.
        /// </summary>
        private const int NumberAllowedFails = 3;

        private const string CantAnimationTrigger = "CantPlay";
        
        private const string IsGameStarted = "TheGame";
        
        private const string GymFirstStart = "GYM_FIRST_START";

        [Inject] private readonly PopupManager _popupManager;
        [Inject] private readonly UserData.UserWalletService _userWalletService;
        [Inject] private readonly AchivementsService _achivementsService;
        [Inject] private readonly GymDifficultyDictionary _difficultyDictionary;
        [Inject] private readonly SoundManager _soundManager;

        [Header("Tutorial")] 
        [SerializeField] private tk2dUIItem _buttonUiItem;
        [SerializeField] private GameObject _buttonGameObject;
        [SerializeField] private GameObject _progressBarGameObject;
        [SerializeField] private GameObject _backButton;
        
        /// <summary>
        /// Defaults to true. StartState reads it to choose between the tutorial and the difficulty
        /// popup.
        /// </summary>
        protected override SerializedPrefsBool _isFirstStartPrefs { get; } =
            new SerializedPrefsBool(GymFirstStart, true);
        
        [SerializeField] private List<GymHandButton> _handButtons = new List<GymHandButton>();

        private GymHandButton _currentButton;
        private GymDifficulty _difficulty;
        /// <summary>
        /// When set, it doubles both the win reward and the loss penalty. The start popup chooses
        /// it, and the tutorial forces it off.
        /// </summary>
        private bool _isWarmUp;
        private int _failsCounter;
        private int _successesCounter;
        private float _timer;
        
        private float Timer
        {
            set
            {
                // The clamp stops the countdown at zero, which keeps TimerProgress within 0..1 and
                // lets the timeout check in TimerThick see exactly zero.
                _timer = Mathf.Clamp(value, 0, float.MaxValue);
            }

            get
            {
                return _timer;
            }
        }

        public float TimerProgress
        {
            get
            {
                // This is the fraction of the countdown left: with a 0.8 s delay and 0.2 s
                // remaining it is 0.25. It needs _difficulty to be set first.
                return Mathf.Clamp01(_timer / _difficulty.DelayTime);
            }
        }

        protected override void StartState()
        {
            // The counters and the fails view are reset on every entry, restarts included.
            _failsCounter = 0;
            _successesCounter = 0;
            RefreshFailsCounter(0);
            if (_isFirstStartPrefs.Value)
            {
                // Invoke calls StartTutorial by name after 0.5 s.
                Invoke(nameof(StartTutorial), 0.5f);
            }
            else
            {
                // The popup calls PickDifficulty back with the warm-up choice and the chosen
                // difficulty id.
                _popupManager.ShowPopup(PopupId.GymStart, null, new System.Action<bool, MiniGameDifficultyId>(PickDifficulty));
            }
        }

        protected override void GameState()
        {
            if (_characterLoader != null)
            {
                _characterLoader.Animator.SetBool(IsGameStarted, true);
            }
            
            _miniGamesService.StartGame(MiniGameId.gym);
            // The first button is lit only once the state is already game, because
            // ActivateRandomButton refuses to light one in any other state.
            ActivateRandomButton();
        }

        protected override void WinState()
        {
            WinGameEvent();
            
            if (_characterLoader != null)
            {
                _characterLoader.Animator.SetBool(IsGameStarted, false);
            }
            
            // The level is marked completed before the reward is paid.
            _difficultyDictionary.DifficultyCompletition(_difficulty.MiniGameDifficultyId);
            // Example: difficulty3 has a bonus of 7, giving +7 health, or +14 in warm-up.
            var reward = _difficulty.HealthBonus * (_isWarmUp ? 2 : 1);
            _userWalletService.Health += reward;
            
            // The music drops to 0.2 while the jingle plays and is raised back to 1 in the sound's
            // completion callback.
            _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 0.2f, 0.2f);
            _soundManager.PlaySfx("s_roulette_win", string.Empty, () =>
            {
                _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 1f, 0.2f);
            }, false, false);
            
            // Restart is the popup callback, which loops back to the start state.
            _popupManager.ShowPopup(PopupId.GymEnd, null, new System.Action(Restart), MiniGameId.gym,
                true, CurrencyType.health, reward);
            
            _achivementsService.IncAchivement(AchivementId.MiniGameCompletedGym, 1);
        }
        
        protected override void LooseState()
        {
            LoseGameEvent();
            
            if (_characterLoader != null)
            {
                _characterLoader.Animator.SetBool(IsGameStarted, false);
            }
            
            // A loss subtracts the same amount a win would add, and the popup receives it negated.
            var reward = _difficulty.HealthBonus * (_isWarmUp ? 2 : 1);
            _userWalletService.Health -= reward;
            
            _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 0.2f, 0.2f);
            _soundManager.PlaySfx("s_roulette_lose", string.Empty, () =>
            {
                _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 1f, 0.2f);
            }, false, false);
            
            _popupManager.ShowPopup(PopupId.GymEnd, null, new System.Action(Restart), MiniGameId.gym,
                false, CurrencyType.health, -reward);
        }

        private void PickDifficulty(bool isWarmUp, MiniGameDifficultyId miniGameDifficultyId)
        {
            _isWarmUp = isWarmUp;
            _difficulty = _difficultyDictionary.GetDifficulty(miniGameDifficultyId);
            // The countdown is primed now, so the first button starts with a full timer once the
            // game state begins.
            Timer = _difficulty.DelayTime;
            // The state switches to game only after the base class's count-down has finished.
            CountDownStart(() =>
            {
                SwitchState(MiniGameState.game);
            });
        }

        private void Restart()
        {
            SwitchState(MiniGameState.start);
        }

        private void ActivateRandomButton()
        {
            // The previous button is turned off before the state check, so a win or loss reached
            // on this press leaves no button lit.
            if (_currentButton != null)
            {
                _currentButton.Deactivate();
            }
 
            if (CurrentGameState != MiniGameState.game)
            {
                return;
            }

            // In tutorial mode the choice is fixed: index 1 before any success and index 0 after,
            // so the list needs at least two buttons.
            _currentButton = IsTutorialMode 
                ? (_successesCounter == 0 ? _handButtons[1] : _handButtons[0])
                : _handButtons.GetRandomItem();
            _currentButton.Activate();
        }

        /// <summary>
        /// Called by the hand buttons. Whether or not the press was right, the next button is
        /// picked afterwards, so a wrong press also moves on.
        /// </summary>
        public bool ClickHandButton(GymHandButton handButton)
        {
            var result = false;
            if (_currentButton == handButton)
            {
                result = true;
                Successes();
                _soundManager.PlaySfx("s_gymKar_positive", string.Empty, null, false, false);
            }
            else
            {
                Fail();
            }
            
            ActivateRandomButton();
            
            return result;
        }

        private void Successes()
        {
            _successesCounter++;
            
            // The check uses the incremented count: with ClicksCount 10 the tenth correct press
            // wins, and the timer is then not reset.
            if (_successesCounter >= _difficulty.ClicksCount)
            {
                SwitchState(MiniGameState.win);
            }
            else
            {
                Timer = _difficulty.DelayTime;
            }
        }

        private void Fail()
        {
            if (_characterLoader != null)
            {
                _characterLoader.Animator.SetTrigger(CantAnimationTrigger);
            }
            
            _soundManager.PlaySfx("s_gymKar_negative", string.Empty, null, false, false);
            // The pre-increment passes the new count to the fails view.
            RefreshFailsCounter(++_failsCounter);
            
            if (_failsCounter >= NumberAllowedFails)
            {
                SwitchState(MiniGameState.loose);
            }
            else
            {
                Timer = _difficulty.DelayTime;
            }
        }

        private void Update()
        {
            // In the tutorial the countdown stays frozen at its full value, so no timeouts happen
            // while steps are shown.
            if (IsTutorialMode)
                return;
            
            TimerThick();
        }

        private void TimerThick()
        {
            if (CurrentGameState != MiniGameState.game)
            {
                return;
            }
            
            // A timeout counts as a fail and moves to a new button. Fail has already reset the
            // timer unless the round was lost.
            Timer -= Time.deltaTime;
            if (Timer > 0)
            {
                return;
            }
            
            Fail();
            ActivateRandomButton();
        }
        
        protected override CharacterLoader LoadCharacter()
        {
            var character = base.LoadCharacter();
            
            if (character != null)
            {
                // The character is put in its sport clothes only if one was loaded.
                character.SetClothes("Sport");
            }
            
            return character;
        }

        /// <summary>
        /// Step 3 lights the first tutorial button, step 5 waits for a click on _buttonUiItem with
        /// a pointer one unit above it, and step 6 pulses the fails view through six 0.5 s yoyo
        /// loops.
        /// </summary>
        protected override List<AbstractTutorialStep> GetTutorialSteps()
        {
            return new List<AbstractTutorialStep>()
            {
                _tutorialStepFactory.GetNewTextStep(1,null, null,
                    null, 0, _localizationController.GetText("Tutorial.Gym.1")),
                
                _tutorialStepFactory.GetNewTextStep(2, null, null,
                    null, 0, _localizationController.GetText("Tutorial.Gym.2")),
                
                _tutorialStepFactory.GetNewTextStep(3, new List<GameObject>{_buttonGameObject}, () =>
                {
                    ActivateRandomButton();
                }, null, 0, _localizationController.GetText("Tutorial.Gym.3")),
                
                _tutorialStepFactory.GetNewTextStep(4, new List<GameObject>{_progressBarGameObject}, null,
                    null, 0, _localizationController.GetText("Tutorial.Gym.4")),
                
                _tutorialStepFactory.GetNewClickButtonStep(5, new List<GameObject>{_progressBarGameObject}, () =>
                    {
                        _tutorialController.TutorialText.Hide();
                    }, null, _buttonUiItem, () => _buttonUiItem.transform.position + new Vector3(0f, 1f, 0f), 
                    Vector3.up),
                
                _tutorialStepFactory.GetNewTextStep(6, new List<GameObject>{_failsView.gameObject}, () =>
                {
                    _failsView.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetLoops(6, LoopType.Yoyo)
                        .SetEase(Ease.Linear);
                }, null, 0, _localizationController.GetText("Tutorial.Gym.5")),
            };
        }

        protected override void OnTutorialStart()
        {
            _backButton.SetActive(false);
            _isWarmUp = false;
            // The tutorial always uses difficulty1 without warm-up. It sets the state to game
            // directly rather than through SwitchState, so buttons respond while the timer stays
            // frozen.
            _difficulty = _difficultyDictionary.GetDifficulty(MiniGameDifficultyId.difficulty1);
            Timer = _difficulty.DelayTime;
            CurrentGameState = MiniGameState.game;
        }

        protected override void OnTutorialEnd()
        {
            _backButton.SetActive(true);
            // After the count-down, tutorial mode is cleared and Update starts ticking the timer.
            // The round carries on with the counters reached during the tutorial.
            CountDownStart(() =>
            {
                if (_characterLoader != null)
                {
                    _characterLoader.Animator.SetBool(IsGameStarted, true);
                }
                IsTutorialMode = false;
                
            });
        }
    }
}
