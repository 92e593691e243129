/*
 * Builds the ExchangePattern that ExchangeValuesGenerator reads price offsets from. In tutorial
 * mode, when asked for a tutorial pattern, it returns a fixed six-segment shape. Otherwise it cuts
 * the 0–1 time span into random spots, pins the end spot, zeroes a few random "pass" spots and
 * places one peak. It then fills the rest outward from the peak, flipping sign at each already-set
 * spot. Generated values are multiplied by the open deal's direction, or by a random direction
 * when no deal is open.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace MiniGames.Exchange {
    public class ExchangePatternDictionary {
        [Inject] private readonly DiContainer _diContainer;
        [Inject] private readonly ExchangeGameController _gameController;
        [Inject] private readonly ExchangeBalancer _balancer;

        private readonly List<Ease> _availableEaseTypes = new List<Ease> {Ease.Linear};

        public ExchangePatternDictionary() {
        }

        public ExchangePattern GetPattern(bool isTutorial) {
            if (_gameController.IsTutorialMode && isTutorial) {
                // The segment time fractions sum to 1.0. These values are not multiplied by the
                // chart coefficient.
                return _diContainer.Instantiate<ExchangePattern>(new object[] {
                    new List<ExchangePatternSegment> {
                        new ExchangePatternSegment(0.1f, -0.005f, Ease.Linear),
                        new ExchangePatternSegment(0.15f, 0.003f, Ease.Linear),
                        new ExchangePatternSegment(0.25f, 0.03f, Ease.Linear),
                        new ExchangePatternSegment(0.2f, -0.02f, Ease.Linear),
                        new ExchangePatternSegment(0.1f, -0.005f, Ease.Linear),
                        new ExchangePatternSegment(0.2f, 0.01f, Ease.Linear)
                    }
                });
            }

            // A coin flip: either a rising peak of 0.02–0.03 with fill values in −0.01..0.025, or
            // a falling mirror of it. Random.Range(3, 6) gives 3, 4 or 5 zero spots.
            if (Random.Range(0, 2) == 0) {
                return GetPattern(
                    Random.RandomRange(0.02f, 0.03f),
                    Random.RandomRange(-0.01f, 0.02f),
                    -0.01f, 0.025f,
                    Random.Range(3, 6));
            }

            return GetPattern(
                Random.RandomRange(-0.03f, -0.02f),
                Random.RandomRange(-0.02f, 0f),
                -0.025f, 0.01f,
                Random.Range(3, 6));
        }

        private ExchangePattern GetPattern(float peakValue, float endValue, float minValue, float maxValue,
            int passCount) {
            var spotsToFill = GetTimeSpots();
            var chartCoef = GetChartCoef();

            // The end spot is set first so it can't be chosen as a pass or peak spot.
            spotsToFill.Last().SetOffset(endValue, chartCoef);
            for (int i = 1; i <= passCount; i++) {
                // Each zero spot later acts as a sign flip in GenerateValuesPeak.
                spotsToFill.Where((a) => a.IsEmpty).ToList().GetRandomItem().SetOffset(0f, chartCoef);
            }

            // The peak is kept away from the edges: its cumulative time must lie strictly between
            // 0.15 and 0.85.
            var peakSpot = spotsToFill.Where((a) => a.IsEmpty && a.TotalTime > 0.15f && a.TotalTime < 0.85f)
                .ToList().GetRandomItem();
            peakSpot.SetOffset(peakValue, chartCoef);

            var leftPart = spotsToFill.Where((a) => a.TotalTime < peakSpot.TotalTime).ToList();
            // Reversed so both sides are walked outward starting next to the peak.
            leftPart.Reverse();
            GenerateValuesPeak(leftPart, peakSpot, minValue, maxValue, chartCoef);

            var rightPart = spotsToFill.Where((a) => a.TotalTime > peakSpot.TotalTime).ToList();
            GenerateValuesPeak(rightPart, peakSpot, minValue, maxValue, chartCoef);

            List<ExchangePatternSegment> patternSegments = new List<ExchangePatternSegment>();
            foreach (var spotToFill in spotsToFill) {
                patternSegments.Add(new ExchangePatternSegment(spotToFill.Time, spotToFill.Value,
                    _availableEaseTypes.GetRandomItem()));
            }

            return _diContainer.Instantiate<ExchangePattern>(new object[] {patternSegments});
        }

        /// <summary>
        /// Fills empty spots moving away from the peak and flips the sign whenever it passes a spot
        /// that is already set. The start sign cancels the coefficient: peak 0.025 with coefficient
        /// −1 stores −0.025, sign(−0.025 × −1) = +1, and SetOffset multiplies by −1 again, so the
        /// neighbours follow the peak's direction. Because the range may include negatives, a
        /// filled spot can still move against the sign.
        /// </summary>
        private void GenerateValuesPeak(List<TimeSpot> spots, TimeSpot peakSpot, float minValue, float maxValue,
            int chartCoef) {
            float sign = Mathf.Sign(peakSpot.Value * chartCoef);
            while (spots.Count > 0) {
                TimeSpot spot = spots.First();
                spots.Remove(spot);

                if (!spot.IsEmpty) {
                    sign = -sign;
                    continue;
                }

                spot.SetOffset(sign * (Random.Range(minValue, maxValue)), chartCoef);
            }
        }

        /// <summary>
        /// Each step is 0.033–0.066 long and clamped to what remains, so the steps end at about 1.0
        /// and give roughly 16 to 31 spots. TotalTime is a spot's cumulative end time and Time its
        /// own length.
        /// </summary>
        private List<TimeSpot> GetTimeSpots() {
            var res = new List<TimeSpot>();

            float currTime = 0f;
            while (currTime < 1) {
                float time = Mathf.Clamp(Random.RandomRange(0.033f, 0.066f), 0, 1 - currTime);
                currTime += time;
                res.Add(new TimeSpot(currTime, time));
            }

            return res;
        }

        /// <summary>
        /// Uses the open deal's coefficient (1 for Buy, −1 for Sell). With no deal, the coefficient
        /// is 0 and a random ±1 is chosen instead.
        /// </summary>
        private int GetChartCoef() {
            var chartCoef = _gameController.GetTransactionTypeCoef();

            if (chartCoef == 0) {
                chartCoef = Random.Range(0, 2) == 0 ? 1 : -1;
            }

            return chartCoef;
        }

        /// <summary>
        /// A spot is IsEmpty until SetOffset stores value × chartCoef in it.
        /// </summary>
        private class TimeSpot {
            public TimeSpot(float totalTime, float time) {
                TotalTime = totalTime;
                Time = time;
                Value = 0f;
                IsEmpty = true;
            }

            public float TotalTime { get; private set; }
            public float Time { get; private set; }
            public float Value { get; private set; }
            public bool IsEmpty { get; private set; }

            public void SetOffset(float value, int chartCoef) {
                Value = value * chartCoef;
                IsEmpty = false;
            }
        }
    }
}
