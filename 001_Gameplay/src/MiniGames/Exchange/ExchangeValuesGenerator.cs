/*
 * ExchangeValue pairs a price with its position in the day cycle and an hour label. The generator
 * builds a flat start chart at a random price, then returns each tick's value as the previous
 * value plus the current pattern's offset, clamped to 1..2. A pattern that ends is replaced by a
 * new one, opening a deal starts a fresh tutorial-flagged pattern, and popups pause and resume the
 * pattern.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace MiniGames.Exchange {
    public class ExchangeValue {
        public ExchangeValue(float value, int inDayId) {
            Value = value;
            InDayId = inDayId;
        }

        public float Value { get; private set; }
        public int InDayId { get; private set; }

        /// <summary>
        /// Every 108 ids marks six hours: 0 → "00:00", 108 → "06:00", 216 → "12:00", 324 → "18:00",
        /// and 432 is special-cased to "00:00" rather than 24. The :00 format pads to two digits.
        /// </summary>
        public string Label {
            get {
                if (InDayId % 108 == 0) {
                    if (InDayId / 108 == 4) {
                        return "00:00";
                    }

                    return $"{InDayId / 108 * 6:00}:00";
                }

                return string.Empty;
            }
        }
    }


    public class ExchangeValuesGenerator : IDisposable, IInitializable {
        private const float MinValue = 1f;
        private const float MaxValue = 2f;

        [Inject] private readonly DiContainer _diContainer;
        [Inject] private readonly PopupManager _popupManager;
        [Inject] private readonly ExchangeGameController _gameController;
        [Inject] private readonly ExchangePatternDictionary _patternDictionary;
        [Inject] private readonly ExchangeBalancer _balancer;

        /// <summary>
        /// The day id given to new values. It is incremented before use and reset at 432, so ids
        /// run 0..431 and the first tick gets 1.
        /// </summary>
        private int _counter;

        private ExchangeValue _currentValue;
        private ExchangePattern _currentPattern;

        public ExchangeValuesGenerator() {
        }

        public void Initialize() {
            _gameController.OnTransactionOpened += TransactionOpenedHandler;
            _popupManager.OnPopupShow += PopupShowHandler;
            _popupManager.OnPopupClose += PopupCloseHandler;
        }

        public void Dispose() {
            _gameController.OnTransactionOpened -= TransactionOpenedHandler;
            _popupManager.OnPopupShow -= PopupShowHandler;
            _popupManager.OnPopupClose -= PopupCloseHandler;
        }

        /// <summary>
        /// Any popup shown pauses the pattern, and any popup closed resumes it; both do nothing
        /// before the first pattern exists.
        /// </summary>
        private void PopupShowHandler(PopupId popupId) {
            if (_currentPattern == null) {
                return;
            }

            _currentPattern.SetState(false);
        }

        private void PopupCloseHandler(PopupId popupId) {
            if (_currentPattern == null) {
                return;
            }

            _currentPattern.SetState(true);
        }

        public List<ExchangeValue> GetStartChart() {
            ExchangeValue value = GetNewRandomValue();

            var res = new List<ExchangeValue>();
            // Inserting at the front leaves id 432 at index 0 and id 0 at the end, all at the same
            // price.
            for (int i = 0; i < ExchangeSettigns.DayDotCount; i++) {
                res.Insert(0, new ExchangeValue(value.Value, i));
            }

            _currentValue = res[0];

            return res;
        }

        public ExchangeValue GetNewValue() {
            if (++_counter >= 432) {
                _counter = 0;
            }

            _currentValue = GetNewValue(_currentValue, _counter);

            return _currentValue;
        }

        private void TransactionOpenedHandler() {
            StartNewPattern(true);
        }

        private void PatternEndHandler() {
            StartNewPattern(false);
        }

        /// <summary>
        /// The old pattern's end handler is removed first so it cannot start yet another pattern
        /// after being replaced.
        /// </summary>
        private void StartNewPattern(bool isTutorial) {
            if (_currentPattern != null) {
                _currentPattern.OnPatternEnd -= PatternEndHandler;
            }

            _currentPattern = _patternDictionary.GetPattern(isTutorial);
            _currentPattern.OnPatternEnd += PatternEndHandler;
            _currentPattern.Start();
        }

        private ExchangeValue GetNewValue(ExchangeValue prevValue, int id) {
            // The first tick starts a pattern lazily when none exists yet.
            if (_currentPattern == null) {
                StartNewPattern(false);
            }

            var value = _currentPattern.GetCurrentOffset();

            // Example: a previous value of 1.995 plus an offset of 0.01 is clamped to 2.0.
            float newValue = Mathf.Clamp(prevValue.Value + value, MinValue, MaxValue);

            return new ExchangeValue(newValue, id);
        }

        private ExchangeValue GetNewRandomValue() {
            // The start price is uniform in 1.3..1.7, rounded to three decimals.
            return new ExchangeValue((float) Math.Round(UnityEngine.Random.Range(MinValue + 0.3f, MaxValue - 0.3f), 3),
                0);
        }
    }
}
