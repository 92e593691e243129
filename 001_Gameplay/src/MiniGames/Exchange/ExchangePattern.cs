/*
 * Drives one rate pattern: a DOTween sequence moves a value through each segment's target in turn.
 * Segment durations are shares of the trade's real-time length. The controller reads movement as
 * deltas through GetCurrentOffset, can pause or resume the pattern, and is told through
 * OnPatternEnd when it finishes.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace MiniGames.Exchange
{
    public class ExchangePattern
    {
        [Inject] readonly ExchangeGameController _gameController;

        public event Action OnPatternEnd = () => { };

        readonly List<ExchangePatternSegment> _segments = new List<ExchangePatternSegment>();

        float _value;
        float _lastValue;

        Sequence _sequence;

        public ExchangePattern(List<ExchangePatternSegment> segments)
        {
            _segments = segments;
        }

        /// <summary>
        /// Returns the change since the previous call. For example, if the value goes 0 → 0.3 →
        /// 0.5, two calls give 0.3 and then 0.2.
        /// </summary>
        public float GetCurrentOffset()
        {
            var offset = _value - _lastValue;
            _lastValue = _value;

            return offset;
        }

        /// <summary>
        /// Restarting kills any running sequence and resets both values to 0, so the first offset
        /// is measured from 0.
        /// </summary>
        public void Start()
        {
            if (_sequence!= null)
            {
                _sequence.Kill();
            }

            _value = 0;
            _lastValue = 0;

            _sequence = DOTween.Sequence();

            foreach (var item in _segments)
            {
                // Each tween runs from wherever the previous segment ended to item.Value and lasts
                // PartOfTime × TransactionInRealTimeSeconds.
                _sequence.Append(
                DOTween.To(() => _value, value => _value = value, item.Value, 
                item.PartOfTime * _gameController.ExchangeSettigns.TransactionInRealTimeSeconds)
                       .SetEase(item.Ease));
            }

            _sequence.OnComplete(() =>
            {
                _sequence = null;
                OnPatternEnd();
            });
        }

        /// <summary>
        /// Needs a running sequence, because _sequence is null before Start and after the pattern
        /// completes.
        /// </summary>
        public void SetState(bool state)
        {
            if (state)
            {
                _sequence.Play();
            }
            else
            {
                _sequence.Pause();
            }
        }
    }
}
