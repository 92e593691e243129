/*
 * Runs the roulette mini-game's flow between the betting table and the wheel. When a bet is
 * placed, StartSpin slides the view to the wheel and arms RouletteMachine for a swipe.
 * RouletteMachine takes the stake from the wallet and later raises OnSpinResult, which
 * SpinResultHandler uses to pay out and report a win or loss. About five seconds after the result,
 * RouletteMachine calls EndSpin, which slides back and clears the table. The shared _moved flag
 * rejects any transition request while a slide animation is still running. On the first launch, a
 * scripted tutorial walks through three betting rounds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Tutorial;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
    public class RouletteGameController : AbstractMiniGameController
    {
        [Inject] private readonly UserData.UserWalletService _userWalletService;
        [Inject] private readonly RouletteCellDictionary _cellDictionary;
        [Inject] private readonly RouletteTable _table;
        [Inject] private readonly RouletteMachine _roulette;
        [Inject] private readonly GameSettings.AchivementsService _achivementsService;
        [Inject] private readonly SoundManager _soundManager;
        [Inject] private readonly PopupManager _popupManager;

        [SerializeField] private Transform _world;
        [SerializeField] private Transform _topPanel;
        [SerializeField] private Transform _bottomPanel;
        [SerializeField] private GameObject _closeButton;
        [SerializeField] private RouletteLog _rouletteLog;


        /// <summary>
        /// True while ToSpinScreenCoroutine or ToBetsScreenCoroutine is animating. StartSpin,
        /// ReturnFromSpin and EndSpin all return early while it is set, so two slides never
        /// overlap.
        /// </summary>
        private bool _moved;


        [SerializeField, Header("Tutorial")] private GameObject _backButton;
        [SerializeField] private GameObject _tutorialMoneyGift;
        [SerializeField] private GameObject _arrow;
        [SerializeField] private tk2dUIItem _chip5;
        [SerializeField] private tk2dUIItem _chip10;
        [SerializeField] private tk2dUIItem _chip25;
        [SerializeField] private tk2dUIItem _blackFieldUiItem;
        [SerializeField] private GameObject _blackFieldMask;
        [SerializeField] private tk2dUIItem _readyButtonUiItem;

        /// <summary>
        /// Only the click handler of the third ready button in the tutorial sets this, and it sets
        /// it to true. Nothing in this class sets it back to false.
        /// </summary>
        public bool IsNeedBlack { get; private set; }

        /// <summary>
        /// Defaults to true under the RouleteFirstStart key, so the tutorial starts until this pref
        /// is stored as false.
        /// </summary>
        protected override SerializedPrefsBool _isFirstStartPrefs { get; } = new SerializedPrefsBool(RouleteFirstStart, true);


        private const string RouleteFirstStart = "ROULETE_FIRST_START";

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps exactly one handler attached while
        /// the object is active. This stops a result from being paid twice after the object is
        /// re-enabled.
        /// </summary>
        private void OnEnable()
        {
            _roulette.OnSpinResult += SpinResultHandler;
        }

        private void OnDisable()
        {
            _roulette.OnSpinResult -= SpinResultHandler;
        }

        /// <summary>
        /// Clears any leftover bets first. On the first launch, the tutorial is started by name
        /// half a second later instead of in this frame.
        /// </summary>
        protected override void Start()
        {
            _table.Reset();

            if (_isFirstStartPrefs.Value)
            {
                Invoke(nameof(StartTutorial), 0.5f);
            }
        }

        /// <summary>
        /// Outside the tutorial, an unavailable game shows the closed popup and stops here. A zero
        /// total bet or a running slide makes the call do nothing. In the tutorial, both the
        /// availability check and the StartGame accounting are skipped.
        /// </summary>
        private void StartSpin()
        {
            if (IsTutorialMode == false && _miniGamesService.IsGameAvailable(MiniGameId.roulette) == false)
            {
                _popupManager.ShowPopup(PopupId.MiniGameClosed, null, MiniGameId.roulette);
                return;
            }

            if (_table.GetTotalBet() == 0 || _moved)
                return;

            StartCoroutine(ToSpinScreenCoroutine());
            
            if(!IsTutorialMode)
                _miniGamesService.StartGame(MiniGameId.roulette);
                
            // Arms RouletteMachine to read a swipe. The bet itself is only taken from the wallet
            // once that swipe launches the ball.
            _roulette.StartSpin();
        }

        /// <summary>
        /// Lets the player leave the wheel before swiping. BackFromSpin makes the machine stop
        /// reading input. It is blocked during the tutorial, and the table keeps its bets.
        /// </summary>
        public void ReturnFromSpin()
        {
            if (IsTutorialMode || _moved)
                return;

            StartCoroutine(ToBetsScreenCoroutine());

            _roulette.BackFromSpin();
        }

        /// <summary>
        /// RouletteMachine calls this five seconds after a result. The table is cleared here and
        /// not in SpinResultHandler, so the bets are still on the table when the payout is worked
        /// out.
        /// </summary>
        public void EndSpin()
        {
            if (_moved)
                return;

            StartCoroutine(ToBetsScreenCoroutine());
            _table.Reset();
        }

        /// <summary>
        /// Each wait matches its tween's length: 0.5 s for the world to slide to x = -20, then 0.2
        /// s for both panels to reach y = 0. _moved is cleared and the close button comes back only
        /// when the whole animation has finished.
        /// </summary>
        private IEnumerator ToSpinScreenCoroutine()
        {
            _moved = true;

            _closeButton.SetActive(false);
            _world.DOLocalMoveX(-20, 0.5f);
            yield return new WaitForSeconds(0.5f);
            _topPanel.DOLocalMoveY(0f, 0.2f);
            _bottomPanel.DOLocalMoveY(0f, 0.2f);
            yield return new WaitForSeconds(0.2f);

            _moved = false;
            _closeButton.SetActive(true);
        }

        /// <summary>
        /// This is the reverse of ToSpinScreenCoroutine. The panels move out to y = +10 and y = -10
        /// first, then the world returns to x = 0, for 0.7 s in total.
        /// </summary>
        private IEnumerator ToBetsScreenCoroutine()
        {
            _moved = true;

            _closeButton.SetActive(false);
            _topPanel.DOLocalMoveY(10, 0.2f);
            _bottomPanel.DOLocalMoveY(-10, 0.2f);
            yield return new WaitForSeconds(0.2f);
            _world.DOLocalMoveX(0, 0.5f);
            yield return new WaitForSeconds(0.5f);

            _moved = false;
            _closeButton.SetActive(true);
        }

        /// <summary>
        /// The stake has already been deducted in RouletteMachine.Spin, so the full gain is added
        /// here. Example: a bet of 10 that returns a gain of 20 gives earned = 10 and a win. A gain
        /// of 0 gives earned = -10 and a loss. Breaking even, where earned = 0, also counts as a
        /// win.
        /// </summary>
        private void SpinResultHandler(RouletteCell cell)
        {
            int gain = _table.GetTotalGain(cell);
            _userWalletService.Money += gain;

            int earned = gain - _table.GetTotalBet();
            _rouletteLog.AddLog(cell, earned);

            // The achievement counts the gross gain, not the net earned amount.
            if (gain > 0)
                _achivementsService.IncAchivement(AchivementId.MiniGameCasinoEarned, gain);
            _soundManager.PlaySfx(gain > 0 ? "s_roulette_win" : "s_roulette_lose");
            if (earned >= 0)
                WinGameEvent();
            else
                LoseGameEvent();
            
            // The ad attempt waits one second so it does not arrive in the same frame as the
            // result sound and event.
            Invoke(nameof(TryShowAds), 1f);

            _debugService.Log($"Gain = {gain}", Color.cyan);
        }

        

        /// <summary>
        /// Steps run in list order, and each number matches its position. Steps 4 to 12 cover the
        /// first round: 50 coins are given, a 5 chip is placed on black, and ready is pressed.
        /// Steps 17 to 19 and 23 to 25 repeat the bet with 10 and 25 chips. Steps 13, 20 and 26
        /// each wait for a spin result.
        /// </summary>
        protected override List<AbstractTutorialStep> GetTutorialSteps()
        {
            return new List<AbstractTutorialStep>()
            {
                _tutorialStepFactory.GetNewTextStep(1, null, null, null, 3f,
                    _localizationController.GetText("Tutorial.Roulette.1")),
                _tutorialStepFactory.GetNewTextStep(2, null, null, null, 3f,
                    _localizationController.GetText("Tutorial.Roulette.2")),
                _tutorialStepFactory.GetNewTextStep(3, null, null, null, 3f,
                    _localizationController.GetText("Tutorial.Roulette.3")),
                _tutorialStepFactory.GetNewTextStep(4, new List<GameObject>() {_tutorialMoneyGift}, () =>
                    {
                        _tutorialMoneyGift.SetActive(true);
                        _userWalletService.Money += 50;
                        // Keeps the wheel from reacting to a swipe until step 12 turns spinning
                        // back on. This stops the player from launching the ball while still
                        // reading the betting instructions.
                        _roulette.SpinEnabled = false;

                    },
                    () =>
                    {
                        _tutorialMoneyGift.SetActive(false);
                    }, 3f, _localizationController.GetText("Tutorial.Roulette.4")),
                _tutorialStepFactory.GetNewTextStep(5, new List<GameObject>() {_chip5.gameObject}, null, null, 3f,
                    _localizationController.GetText("Tutorial.Roulette.5")),
                _tutorialStepFactory.GetNewClickButtonStep(6, null, null, null, _chip5,
                    () =>
                    {
                        return _chip5.transform.position + Vector3.right * 0.5f;
                    }, Vector3.right),
                _tutorialStepFactory.GetNewTextStep(7, new List<GameObject>() {_blackFieldUiItem.gameObject}, null, null,
                    4f, _localizationController.GetText("Tutorial.Roulette.6")),
                _tutorialStepFactory.GetNewClickButtonStep(8, null,
                    () => { _blackFieldMask.SetActive(true); },
                    () => { _blackFieldMask.SetActive(false); }, _blackFieldUiItem,
                    () => _blackFieldUiItem.transform.position + Vector3.right * 0.5f, Vector3.right),
                _tutorialStepFactory.GetNewClickButtonStep(9, null, null,
                    () =>
                    {
                        _tutorialController.TutorialText.Hide();
                    }, _readyButtonUiItem,
                    () => _readyButtonUiItem.transform.position + Vector3.up * 0.5f, Vector3.up),
                _tutorialStepFactory.GetNewWaitForTimeStep(10, null, null, null, 1f),
                _tutorialStepFactory.GetNewTextStep(11, null, null, null, 6f,
                    _localizationController.GetText("Tutorial.Roulette.7")),
                _tutorialStepFactory.GetTutorialStep<TutorialRouletteDropBallStep>(12, new List<GameObject> {_arrow},
                    () =>
                    {
                        _roulette.SpinEnabled = true;
                        _arrow.SetActive(true);
                        // Loops forever, restarting from the start each time, to point the swipe
                        // gesture at the wheel.
                        _arrow.transform.DOLocalMoveY(2f, 2f).SetLoops(-1, LoopType.Restart);
                    },
                    () =>
                    {
                        _arrow.SetActive(false);
                        _tutorialController.TutorialText.Hide();
                        // The shadow is turned off while the ball is rolling. The next text step
                        // turns it back on, and each later round follows the same pattern.
                        _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(false);
                    }),
                _tutorialStepFactory.GetTutorialStep<TutorialRouletteWaitResultStep>(13),
                _tutorialStepFactory.GetNewTextStep(14, null,
                    () => { _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(true); }, null, 4f,
                    _localizationController.GetText("Tutorial.Roulette.8")),
                _tutorialStepFactory.GetNewTextStep(15, null, null, null, 4f,
                    _localizationController.GetText("Tutorial.Roulette.9")),
                _tutorialStepFactory.GetNewTextStep(16, null, null, null, 4f,
                    _localizationController.GetText("Tutorial.Roulette.10")),
                _tutorialStepFactory.GetNewClickButtonStep(17, null, null, null, _chip10,
                    () => _chip10.transform.position + Vector3.left * 0.5f, Vector3.left),
                _tutorialStepFactory.GetNewClickButtonStep(18, null,
                    () => { _blackFieldMask.SetActive(true); },
                    () =>
                    {
                        _blackFieldMask.SetActive(false);
                        _tutorialController.TutorialText.Hide();
                    }, _blackFieldUiItem,
                    () => _blackFieldUiItem.transform.position + Vector3.right * 0.5f, Vector3.right),
                _tutorialStepFactory.GetNewClickButtonStep(19, null, null,
                    () =>
                    {
                        _tutorialController.TutorialText.Hide();
                        _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(false);
                    }, _readyButtonUiItem,
                    () => _readyButtonUiItem.transform.position + Vector3.up * 0.5f, Vector3.up),
                _tutorialStepFactory.GetTutorialStep<TutorialRouletteWaitResultStep>(20),
                _tutorialStepFactory.GetNewTextStep(21, null,
                    () => { _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(true); }, null, 4f,
                    _localizationController.GetText("Tutorial.Roulette.11")),
                _tutorialStepFactory.GetNewTextStep(22, null, null, null, 4f,
                    _localizationController.GetText("Tutorial.Roulette.12")),
                _tutorialStepFactory.GetNewClickButtonStep(23, null, null, null, _chip25,
                    () => _chip25.transform.position + Vector3.left * 0.5f, Vector3.left),
                _tutorialStepFactory.GetNewClickButtonStep(24, null,
                    () => { _blackFieldMask.SetActive(true); },
                    () =>
                    {
                        _blackFieldMask.SetActive(false);
                        _tutorialController.TutorialText.Hide();
                    }, _blackFieldUiItem,
                    () => _blackFieldUiItem.transform.position + Vector3.right * 0.5f, Vector3.right),
                _tutorialStepFactory.GetNewClickButtonStep(25, null, null,
                    () =>
                    {
                        _tutorialController.TutorialText.Hide();
                        _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(false);
                        IsNeedBlack = true;
                    }, _readyButtonUiItem,
                    () => _readyButtonUiItem.transform.position + Vector3.up * 0.5f, Vector3.up),
                _tutorialStepFactory.GetTutorialStep<TutorialRouletteWaitResultStep>(26),
                _tutorialStepFactory.GetNewTextStep(27, null,
                    () => { _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(true); }, null, 4f,
                    _localizationController.GetText("Tutorial.Roulette.13")),
                _tutorialStepFactory.GetNewTextStep(28, null, null, null, 4f,
                    _localizationController.GetText("Tutorial.Roulette.14"))
            };
        }

        protected override void OnTutorialStart()
        {
            _backButton.SetActive(false);
        }

        /// <summary>
        /// Clearing IsTutorialMode turns the availability check in StartSpin back on. It also lets
        /// ReturnFromSpin work again.
        /// </summary>
        protected override void OnTutorialEnd()
        {
            _backButton.SetActive(true);
            IsTutorialMode = false;
        }
    }
}
