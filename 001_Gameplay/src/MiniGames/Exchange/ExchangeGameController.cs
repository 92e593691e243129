/*
 * Runs the exchange mini-game. Awake fills the chart from the values generator's flat start chart;
 * once the game state begins, TimeTick repeats, pushing each new value onto the front of the chart
 * and dropping the oldest. Buy and sell buttons first check availability, then open a popup that
 * calls back OpenTransaction. That raises OnTransactionOpened, which ExchangeGui and
 * ExchangeValuesGenerator subscribe to. A deal closes when its tick span has passed or when the
 * player exits. Closing pays the profit into the wallet, adds a log entry and raises win or lose
 * events. Tutorial steps pause ticking while the close-deal step is shown.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

namespace MiniGames.Exchange {
    public class ExchangeGameController : AbstractMiniGameController {
        private const string ExchangeFirstStart = "EXCHANGE_FIRST_START";

        [Inject] private readonly IDebugService _debugService;
        [Inject] private readonly LevelChanger _levelChanger;
        [Inject] private readonly PopupManager _popupManager;
        [Inject] private readonly UserData.UserWalletService _userWalletService;
        [Inject] private readonly ExchangeValuesGenerator _valuesGenerator;
        [Inject] private readonly GameSettings.AchivementsService _achivementsService;
        [Inject] private readonly SoundManager _soundManager;
        [Inject] private readonly Localization.ILocalizationController _localizationController;
        [Inject] private readonly Tutorial.TutorialController _tutorialController;
        [Inject] private readonly Tutorial.TutorialStepFactory _tutorialStepFactory;
        [Inject] private readonly UserData.MiniGamesService _miniGamesService;

        /// <summary>
        /// Events start as no-op lambdas, so Invoke needs no null check even with no subscribers.
        /// </summary>
        public event Action OnTick = () => { };
        public event Action OnTransactionOpened = () => { };
        public event Action OnTransactionClosed = () => { };

        [SerializeField] private ExchangeChart _chart;
        [SerializeField] private Transform _logParent;
        [SerializeField] private GameObject _logPrefab;

        [Header("Tutorial")]
        [SerializeField] private tk2dUIItem _buyButtonUiItem;
        [SerializeField] private GameObject _buyButtonGameObject;
        [SerializeField] private tk2dUIItem _closeDealButtonUiItem;
        [SerializeField] private GameObject _closeDealProfitLabelMask;
        [SerializeField] private GameObject _moneyView;
        [SerializeField] private GameObject _moneyTutorialView;
        [SerializeField] private GameObject _backButton;

        /// <summary>
        /// Index 0 is the newest value. The count never changes after Awake (433 from
        /// GetStartChart), because each tick removes one value and inserts one.
        /// </summary>
        private List<ExchangeValue> _chartValues = new List<ExchangeValue>();
        private List<ExchangeLog> _logs = new List<ExchangeLog>();
        /// <summary>
        /// Cleared by tutorial step 10 and set again by step 12, so the price and profit stay
        /// frozen while the close-deal button is explained.
        /// </summary>
        private bool _ticksEnabled = true;

        protected override SerializedPrefsBool _isFirstStartPrefs { get; } = new SerializedPrefsBool(ExchangeFirstStart, true);

        /// <summary>
        /// The generator's current value is set inside GetStartChart, so this call must come before
        /// any TimeTick asks the generator for a new value.
        /// </summary>
        protected override void Awake() {
            base.Awake();
            _chartValues = _valuesGenerator.GetStartChart();
            _chart.RefreshChart(_chartValues);
        }

        protected override void StartState() {
            // 15 s per day and 15 s per deal give a tick interval of 15/433 ≈ 0.0346 s and a deal
            // length of 433 ticks (see ExchangeSettigns).
            ExchangeSettigns = new ExchangeSettigns(15f, 15f);

            SwitchState(MiniGameState.game);
            if (_isFirstStartPrefs.Value) {
                Invoke(nameof(StartTutorial), 0.5f);
            }
        }

        protected override void GameState() {
            // The first tick comes one interval after entering the state, then every TimeTickRate
            // seconds.
            InvokeRepeating(nameof(TimeTick), ExchangeSettigns.TimeTickRate, ExchangeSettigns.TimeTickRate);
        }

        private void TimeTick() {
            // Ticking is skipped while any popup is open, so the value handed to the
            // transaction-start popup stays the newest one until the popup closes.
            if (!_ticksEnabled || _popupManager.IsAnyPopupsOpened) {
                return;
            }

            var nextValue = _valuesGenerator.GetNewValue();

            _chartValues.RemoveAt(_chartValues.Count - 1);
            _chartValues.Insert(0, nextValue);

            _chart.RefreshChart(_chartValues);

            OnTick.Invoke();

            // The deal closes when the day id comes round to start id + TransactionDotCount,
            // wrapped by DayDotCount. With the 15/15 settings, (start + 433) % 433 equals the
            // start id, so the deal ends when the generator next returns the id the deal opened
            // on.
            if (IsTransactionOpened &&
                nextValue.InDayId ==
                (Transaction.StartValue.InDayId + ExchangeSettigns.TransactionDotCount) %
                ExchangeSettigns.DayDotCount) {
                CloseTransaction();
            }
        }

        private ExchangeValue CurrentValue => _chartValues[0];
        public bool IsTransactionOpened => Transaction != null;

        public ExchangeSettigns ExchangeSettigns { get; private set; }
        public ExchangeTransaction Transaction { get; private set; }

        public void OpenBuyTransaction() {
            if (!IsGameAvailable()) {
                return;
            }
            OpenTransactionStartPopup(ExchangeTransactionType.Buy);
        }

        public void OpenSellTransaction() {
            if (!IsGameAvailable()) {
                return;
            }
            OpenTransactionStartPopup(ExchangeTransactionType.Sell);
        }

        /// <summary>
        /// When the mini-games service reports the game unavailable, it shows the MiniGameClosed
        /// popup instead and returns false, so no transaction popup opens.
        /// </summary>
        private bool IsGameAvailable() {
            if(_miniGamesService.IsGameAvailable(MiniGameId.exchange)) { 
                return true;
            }
            _popupManager.ShowPopup(PopupId.MiniGameClosed, null, MiniGameId.exchange);
            return false;
        }

        private void OpenTransactionStartPopup(ExchangeTransactionType transactionType) {
            // The popup receives the deal type, the newest chart value and OpenTransaction as a
            // callback that takes the resulting ExchangeTransaction.
            _popupManager.ShowPopup(PopupId.ExchangeTransactionStart, null, transactionType, CurrentValue,
                new Action<ExchangeTransaction>(OpenTransaction));
        }

        /// <summary>
        /// Setting Transaction before raising the event lets the handlers read it: the GUI shows
        /// its labels and the generator starts a new pattern.
        /// </summary>
        private void OpenTransaction(ExchangeTransaction transaction) {
            _miniGamesService.StartGame(MiniGameId.exchange);
            Transaction = transaction;
            OnTransactionOpened.Invoke();
        }

        /// <summary>
        /// True when the price has moved in the deal's favour or is unchanged: up or equal for Buy,
        /// down or equal for Sell. Also true when no deal is open. Used to pick green or red.
        /// </summary>
        public bool GetTransactionState() {
            if (!IsTransactionOpened) {
                return true;
            }

            switch (Transaction.TransactionType) {
                case ExchangeTransactionType.Buy:
                    return CurrentValue.Value >= Transaction.StartValue.Value;
                case ExchangeTransactionType.Sell:
                    return CurrentValue.Value <= Transaction.StartValue.Value;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Profit is round((current − start) × deposit × coefficient). Example: a Buy at 1.5000
        /// with deposit 100 and current value 1.5200 gives round(0.02 × 100 × 1) = 2; a Sell with
        /// the same numbers gives −2.
        /// </summary>
        public int GetTransactionProfit() {
            if (!IsTransactionOpened) {
                return 0;
            }

            return Mathf.RoundToInt(
                (CurrentValue.Value - Transaction.StartValue.Value) * Transaction.Deposid *
                GetTransactionTypeCoef());
        }

        /// <summary>
        /// 0 when no deal is open; ExchangePatternDictionary treats 0 as a cue to pick a random
        /// direction.
        /// </summary>
        public int GetTransactionTypeCoef() {
            if (!IsTransactionOpened) {
                return 0;
            }

            return Transaction.TransactionType == ExchangeTransactionType.Buy ? 1 : -1;
        }

        /// <summary>
        /// Dereferences Transaction, so callers check IsTransactionOpened first. Profit is computed
        /// while the deal is still set, because GetTransactionProfit returns 0 once it is cleared.
        /// Zero profit counts as a win, but only strictly positive profit feeds the achievement.
        /// </summary>
        public void CloseTransaction() {
            var profit = GetTransactionProfit();
            _userWalletService.Money += profit;
            AddLog(Transaction.TransactionType, GetTransactionState(), profit);

            _debugService.Log($"Transaction closed with profit = {profit.ToString()}", Color.cyan);

            if (profit > 0) {
                _achivementsService.IncAchivement(AchivementId.MiniGameExchangeEarned, profit);
            }

            if (profit >= 0) {
                _soundManager.PlaySfx("s_exchange_positive");
                WinGameEvent();
            } else {
                _soundManager.PlaySfx("s_exchange_negative");
                LoseGameEvent();
            }

            // Cleared before OnTransactionClosed so its handlers see no open deal.
            Transaction = null;

            OnTransactionClosed.Invoke();

            Invoke(nameof(TryShowAds), 1f);
        }

        /// <summary>
        /// Each new log is inserted at the front and every log is laid out again 2.53 units apart
        /// along local x. Example: with three logs, the newest sits at 0 and the oldest at 5.06.
        /// </summary>
        private void AddLog(ExchangeTransactionType transactionType, bool transactionState, int profit) {
            var log = Instantiate(_logPrefab).transform.GetComponent<ExchangeLog>();
            log.SetProfit(transactionType, transactionState, profit);
            _logs.Insert(0, log);
            log.transform.SetParent(_logParent);

            int counter = 0;
            _logs.ForEach(a => a.transform.localPosition = new Vector3(counter++ * 2.53f, 0f, 0f));
        }

        /// <summary>
        /// An open deal is settled before leaving so its profit is paid, then the Gameplay level
        /// loads.
        /// </summary>
        public void ExitExchangeButtonClick() {
            if (IsTransactionOpened) {
                CloseTransaction();
            }

            _levelChanger.StartLoadLevel(LevelId.Gameplay, true);
        }

        /// <summary>
        /// Step 3 makes the player click Buy, which opens a deal, and the generator then starts the
        /// tutorial pattern. Step 9 hides the shadow and text for 6 s so the chart moves. Steps 10
        /// to 12 freeze ticking, show and then hide the profit label mask, and resume ticking.
        /// </summary>
        protected override List<Tutorial.AbstractTutorialStep> GetTutorialSteps() {
            return new List<Tutorial.AbstractTutorialStep> {
                _tutorialStepFactory.GetNewTextStep(1,
                    null, null, null, 0f,
                    _localizationController.GetText("Tutorial.Exchange.1")),
                _tutorialStepFactory.GetNewTextStep(2,
                    new List<GameObject> {
                        _buyButtonGameObject
                    }, null, null, 0f,
                    _localizationController.GetText("Tutorial.Exchange.2")),
                _tutorialStepFactory.GetNewClickButtonStep(3,
                    null, null, null,
                    _buyButtonUiItem, () => _buyButtonUiItem.transform.position + Vector3.left * 1.5f, Vector3.left),
                _tutorialStepFactory.GetNewWaitForTimeStep(9,
                    null,
                    () => {
                        _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(false, null);
                        _tutorialController.TutorialText.Hide();
                    },
                    null,
                    6f),
                _tutorialStepFactory.GetNewTextStep(10,
                    null,
                    () => {
                        _tutorialController.TutorialCamera.TutorialShadow.SetShadowState(true, null);
                        _ticksEnabled = false;
                        _closeDealProfitLabelMask.SetActive(true);
                    },
                    null,
                    -3.5f,
                    _localizationController.GetText("Tutorial.Exchange.6")),
                _tutorialStepFactory.GetNewClickButtonStep(11,
                    null, null,
                    () => { _closeDealProfitLabelMask.SetActive(false); },
                    _closeDealButtonUiItem, () => _closeDealButtonUiItem.transform.position + Vector3.left * 1.5f,
                    Vector3.left),
                _tutorialStepFactory.GetNewTextStep(12,
                    null,
                    () => { _ticksEnabled = true; },
                    null, 0f,
                    _localizationController.GetText("Tutorial.Exchange.7")),
            };
        }

        protected override void OnTutorialStart() {
            _moneyView.SetActive(false);
            _moneyTutorialView.SetActive(true);
            _backButton.SetActive(false);
        }

        /// <summary>
        /// Restores the normal money view and back button. Clearing IsTutorialMode stops
        /// ExchangePatternDictionary from returning the tutorial pattern again.
        /// </summary>
        protected override void OnTutorialEnd() {
            _moneyView.SetActive(true);
            _moneyTutorialView.SetActive(false);
            _backButton.SetActive(true);
            IsTutorialMode = false;
        }
    }
}
