/*
 * Runs the karaoke mini game through the base controller's states. StartState either starts the
 * tutorial on first launch or shows the difficulty popup, and PickDifficulty records the choice
 * and counts down into GameState. GameState sizes the trigger zone, lays out one string per lane
 * and starts a self-repeating spawn coroutine that sends pooled notes down random strings. Notes
 * report back through NoteResult, and empty string taps call Fail. The game is won once every note
 * has spawned and resolved, and lost on the third fail. Win and loss change happiness by the same
 * amount, which is doubled in chant mode.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Localization;
using SmartLocalization;
using Tutorial;
using UnityEngine;
using Zenject;

namespace MiniGames.Karaoke
{
    public class KaraokeGameController : AbstractMiniGameController
    {
        private const string KaraokeFirstStart = "KARAOKE_FIRST_START";
        
        /// <summary>
        /// Stored under KaraokeFirstStart with a default of true; while it reads true, StartState
        /// runs the tutorial instead of the difficulty popup.
        /// </summary>
        protected override SerializedPrefsBool _isFirstStartPrefs { get; } =
            new SerializedPrefsBool(KaraokeFirstStart, true);
        
        /// <summary>
        /// Animator bool on the character, set true during play and false on win or loss.
        /// </summary>
        private const string IsGameStarted = "Active";
        
        /// <summary>
        /// Fail pre-increments the counter and compares with &gt;=, so the third fail switches the
        /// game to the loose state.
        /// </summary>
        private const int NumberAllowedFails = 3;

        [Inject] private readonly DiContainer _diContainer;
        
        [Inject] private readonly PopupManager _popupManager;
        
        [Inject] private readonly UserData.UserWalletService _userWalletService;
        
        [Inject] private readonly GameSettings.AchivementsService _achivementsService;
        
        [Inject] private readonly KaraokeDifficultyDictionary _difficultyDictionary;
        
        [Inject] private readonly KaraokeColorsDictionary _colorsDictionary;

        [Inject] private readonly SoundManager _soundManager;
        
        [Inject] private readonly ILocalizationController _localizationController;

        [Inject] private readonly Tutorial.TutorialController _tutorialController;

        [Inject] private readonly TutorialStepFactory _tutorialStepFactory;
        
        [Inject] private readonly KaraokeCamera _karaokeCamera;

        [SerializeField] private tk2dCamera _uiCamera;

        [SerializeField] private GameObject _notePrefab;
        
        [SerializeField] private GameObject _stringPrefab;
        
        [SerializeField] private Transform _stringsParent;

        [SerializeField] private Transform _triggerCollider;

        [SerializeField] [Header("Tutorial")] private GameObject _tutorialShadow;
        [SerializeField] private GameObject _backButton;

        private List<KaraokeString> _strings = new List<KaraokeString>();

        /// <summary>
        /// Built from two points and evaluated with the UI camera's screen width in InitStrings;
        /// the result is split evenly between the strings to set their spacing.
        /// </summary>
        private readonly EquationOfLine _cameraWidth = new EquationOfLine(new Vector2(9.44f, 4.5f), new Vector2(15.36f, 7));

        /// <summary>
        /// Evaluated with the same screen width to get the string button scale, which InitStrings
        /// then clamps to 0.2–0.5.
        /// </summary>
        private readonly EquationOfLine _stringButtonScale = new EquationOfLine(new Vector2(9.44f, 0.38f), new Vector2(12.8f, 0.5f));

        /// <summary>
        /// Chosen in the start popup; doubles both the happiness gained on a win and the happiness
        /// lost on a loss.
        /// </summary>
        private bool _isChant;
        
        /// <summary>
        /// Notes spawned this round; spawning stops, and winning becomes possible, once it reaches
        /// the difficulty's ClicksCount.
        /// </summary>
        private int _spawnCounter;
        
        private int _failsCounter;
        
        private GenericPool<KaraokeNote> _notesPool;

        private GenericPool<KaraokeString> _stringsPool;

        private KaraokeDifficulty _difficulty;
        
        /// <summary>
        /// Only valid after PickDifficulty has set _difficulty.
        /// </summary>
        public float NoteSpeed => _difficulty.Speed;

        protected override void Awake()
        {
            base.Awake();
            
            // The container builds each pool with the prefab, an initial size (5 notes, 6 strings)
            // and this transform as extra constructor arguments, so pooled objects get their
            // injected fields.
            _notesPool = _diContainer.Instantiate<GenericPool<KaraokeNote>>(new object[]
            {
                _notePrefab, 5, transform
            });
            
            _stringsPool = _diContainer.Instantiate<GenericPool<KaraokeString>>(new object[]
            {
                _stringPrefab, 6, transform
            });
        }

        protected override void StartState()
        {
            _soundManager.StopSound(SoundKeyType.tag, "music", 0f);

            _spawnCounter = 0;
            _failsCounter = 0;
            
            // Clears notes left over from a previous round before the next one starts.
            _notesPool.ReleaseAllObjects();
            
            RefreshFailsCounter(0);

            if (_isFirstStartPrefs.Value)
            {
                StartTutorial();
            }
            else
            {
                // The popup calls PickDifficulty with the chant flag and the chosen difficulty.
                _popupManager.ShowPopup(PopupId.KaraokeStart, null, new System.Action<bool, MiniGameDifficultyId>(PickDifficulty));
            }
        }

        protected override void GameState()
        {
            if (_characterLoader != null)
                _characterLoader.Animator.SetBool(IsGameStarted, true);
            
            _miniGamesService.StartGame(MiniGameId.karaoke);
            
            // Only the trigger collider's local z position and z scale change with difficulty; x
            // and y are kept.
            _triggerCollider.localPosition =
                new Vector3(_triggerCollider.localPosition.x,
                            _triggerCollider.localPosition.y,
                            _difficulty.TriggerPos);
            
            _triggerCollider.localScale =
                new Vector3(_triggerCollider.localScale.x,
                            _triggerCollider.localScale.y,
                            _difficulty.TriggerScale);

            InitStrings(_difficulty.LinesCount);
            
            // One coroutine chain spawns all notes; each run starts the next.
            StartCoroutine(SwapnNote());
        }

        protected override void WinState()
        {
            WinGameEvent();

            if (_characterLoader != null)
                _characterLoader.Animator.SetBool(IsGameStarted, false);
            
            _difficultyDictionary.DifficultyCompletition(_difficulty.MiniGameDifficultyId);
            
            // Worked example: a difficulty with Happiness 10 gives 20 in chant mode and 10
            // otherwise.
            var gainHappiness = _difficulty.Happiness * (_isChant ? 2 : 1);
            
            _userWalletService.Happiness += gainHappiness;
            
            // Music drops to 0.2 volume while the win sound plays, and the sound's callback brings
            // it back to full volume.
            _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 0.2f, 0.2f);
            _soundManager.PlaySfx("s_karaoke_win", string.Empty, () =>
            {
                _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 1, 0.2f);
            }, false, false);
            
            _popupManager.ShowPopup(PopupId.KaraokeEnd, null,
                                    new System.Action(Restart),
                                    MiniGameId.karaoke,
                                    true,
                                    CurrencyType.happiness,
                                    gainHappiness);
            
            _achivementsService.IncAchivement(AchivementId.MiniGameCompletedKaraoke, 1);
        }

        protected override void LooseState()
        {
            LoseGameEvent();
            
            if (_characterLoader != null)
                _characterLoader.Animator.SetBool(IsGameStarted, false);
            
            // Active notes are told about the loss before any of them are released.
            _notesPool.GetAllActiveObjects().ForEach(a => a.Loose());
            
            var loseHappinessCount = _difficulty.Happiness * (_isChant ? 2 : 1);
            
            // The loss takes away the same amount a win would give, and the popup receives it as a
            // negative number.
            _userWalletService.Happiness -= loseHappinessCount;
            
            _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 0.2f, 0.2f);
            _soundManager.PlaySfx("s_karaoke_lose", string.Empty, () =>
            {
                _soundManager.ChangeSoundVolume(SoundKeyType.tag, "music", 1, 0.2f);
            }, false, false);
            
            _popupManager.ShowPopup(PopupId.KaraokeEnd, null,
                                    new System.Action(Restart),
                                    MiniGameId.karaoke,
                                    false,
                                    CurrencyType.happiness,
                                    -loseHappinessCount);
        }
        
        /// <summary>
        /// Rebuilds the lanes: releases every pooled string, then takes linesCount strings from the
        /// pool, centres each under _stringsParent, and gives each one its index as a color id plus
        /// a clamped button scale. If the scale evaluates to 0.6, for example, the buttons get 0.5.
        /// </summary>
        private void InitStrings(int linesCount)
        {
            _stringsPool.ReleaseAllObjects();
            _strings.Clear();

            for (int i = 0; i < linesCount; i++)
            {
                var newObj = _stringsPool.GetObjectFromPool();
                
                newObj.transform.SetParent(_stringsParent);
                
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localEulerAngles = Vector3.zero;
                
                newObj.SetColorId(i, Mathf.Clamp(_stringButtonScale.GetY(_uiCamera.ScreenExtents.width), 0.2f, 0.5f));
                
                _strings.Add(newObj);
            }
            
            // Spaces the children along x by the total width divided by the string count; with 4
            // strings each slot gets a quarter of the width.
            _stringsParent.AlignChildsByX(_cameraWidth.GetY(_uiCamera.ScreenExtents.width) / linesCount, true);
        }

        /// <summary>
        /// Reached from the start popup and from the second tutorial step. It stores the choice,
        /// plays the music named after the difficulty id and enters GameState when the countdown
        /// ends.
        /// </summary>
        private void PickDifficulty(bool isChant, MiniGameDifficultyId miniGameDifficultyId)
        {
            _isChant = isChant;
            _difficulty = _difficultyDictionary.GetDifficulty(miniGameDifficultyId);

            _soundManager.PlayMusic(miniGameDifficultyId.ToString());

            CountDownStart(() =>
            {
                SwitchState(MiniGameState.game);
            });
        }
        
        /// <summary>
        /// Called when a note resolves. The note goes back to the pool first so it no longer counts
        /// as active. Then the hit or miss is handled, and the win is checked. With ClicksCount 10,
        /// the round is won when the tenth note has spawned and the last active note resolves.
        /// </summary>
        public void NoteResult(KaraokeNote note, bool result)
        {
            _notesPool.ReleaseObject(note);
            
            if (!result)
            {
                Fail();
            }
            else
            {
                _soundManager.PlaySfx("s_gymKar_positive", string.Empty, null, false, false);
            }

            if (_notesPool.ActiveObjectsCount() == 0 && _spawnCounter >= _difficulty.ClicksCount)
            {
                SwitchState(MiniGameState.win);
            }
        }

        /// <summary>
        /// Public so strings can report a tap on a string that holds no note, as well as missed
        /// notes.
        /// </summary>
        public void Fail()
        {
            _soundManager.PlaySfx("s_gymKar_negative", string.Empty, null, false, false);
            RefreshFailsCounter(++_failsCounter);
                
            if (_failsCounter >= NumberAllowedFails)
                SwitchState(MiniGameState.loose);
        }

        private IEnumerator SwapnNote()
        {
            // Each note waits a random time between the difficulty's minimum and maximum delay.
            yield return new WaitForSeconds(Random.Range(_difficulty.MinDelayTime, _difficulty.MaxDelayTime));

            // Leaving the game state or reaching ClicksCount ends the chain without starting
            // another coroutine.
            if (CurrentGameState != MiniGameState.game || _spawnCounter >= _difficulty.ClicksCount)
                yield break;

            _spawnCounter++;

            // In tutorial mode the first note always goes to the second string (index 1), so the
            // guided steps know where it will be; later notes pick a random string.
            var stringForSpawn = IsTutorialMode && _spawnCounter == 1 ? _strings[1] : _strings.GetRandomItem();

            _notesPool.GetObjectFromPool().StartMove(stringForSpawn);
            StartCoroutine(SwapnNote());
        }
        
        /// <summary>
        /// Six tutorial steps built with the step factory. Step 2's callback hides the tutorial
        /// text and camera and starts an easy game without chant. Step 3's callback stops all
        /// coroutines, which halts note spawning. Step 5's callbacks show the shadow and allow
        /// input, then hide the shadow and block input again. Step 6 highlights the fails view and
        /// pulses it with 6 yoyo loops of 0.5 seconds, 3 seconds in total.
        /// </summary>
        protected override List<AbstractTutorialStep> GetTutorialSteps()
        {
            return new List<AbstractTutorialStep>()
            {
                _tutorialStepFactory.GetNewTextStep(1, null, null, null, -3, _localizationController.GetText($"Tutorial.Karaoke.1"), false),
                _tutorialStepFactory.GetNewTextStep(2, null, null, () =>
                {
                    _tutorialController.TutorialText.Hide(null);
                    _tutorialController.TutorialCamera.Hide();
                    PickDifficulty(false, MiniGameDifficultyId.difficulty1);
                }, -3, _localizationController.GetText($"Tutorial.Karaoke.2"), false),
                _tutorialStepFactory.GetTutorialStep<TutorialKaraokeWaitForNoteStep>(3, null, null, StopAllCoroutines),
                _tutorialStepFactory.GetNewTextStep(4, null, () =>
                    {
                        _tutorialController.TutorialCamera.Show();
                    }, null, 0, _localizationController.GetText($"Tutorial.Karaoke.3"), false),
                _tutorialStepFactory.GetTutorialStep<TutorialKaraokeWaitForNoteClickStep>(5, null, () =>
                    {
                        _tutorialController.TutorialText.Hide(null);
                        _tutorialController.TutorialCamera.Hide();
                        _tutorialShadow.SetActive(true);
                        _karaokeCamera.InputEnabled = true;
                    }, () =>
                    {
                        _tutorialShadow.SetActive(false);
                        _karaokeCamera.InputEnabled = false;
                    }),
                _tutorialStepFactory.GetNewTextStep(6, new List<GameObject>
                    {
                        _failsView.gameObject
                    }, 
                    () =>
                    {
                        _tutorialController.TutorialCamera.Show();
                        
                        _failsView.transform.DOScale(Vector3.one * 1.2f, 0.5f).SetLoops(6, LoopType.Yoyo).SetEase(Ease.Linear);
                    }, null, 0, _localizationController.GetText($"Tutorial.Karaoke.4"), false)
            };
        }

        /// <summary>
        /// Blocks touch input and hides the back button so the player can only follow the guided
        /// steps.
        /// </summary>
        protected override void OnTutorialStart()
        {
            _karaokeCamera.InputEnabled = false;
            _backButton.SetActive(false);
        }
        
        /// <summary>
        /// After a countdown, resumes the notes paused by the tutorial, gives input back and
        /// restarts the spawn chain. _spawnCounter has already counted the tutorial note, so the
        /// spawn chain never goes back to the fixed tutorial string.
        /// </summary>
        protected override void OnTutorialEnd()
        {
            _backButton.SetActive(true);
            CountDownStart(() =>
            {
                _notesPool.GetAllActiveObjects().ForEach(a => a.TutorialResume());
                _karaokeCamera.InputEnabled = true;
                StartCoroutine(SwapnNote());
                IsTutorialMode = false;
            });
        }
    }
}
