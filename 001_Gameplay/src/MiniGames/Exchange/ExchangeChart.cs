/*
 * Draws the exchange rate chart. RefreshChart turns a list of rates into line-renderer points and
 * moves the current-rate marker and the open trade's start-rate marker to their heights. It also
 * slides the view to follow the latest rate and places time labels drawn from a pool. The trade
 * marker is shown and hidden through the controller's transaction events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace MiniGames.Exchange
{
    public class ExchangeChart : MonoBehaviour
    {
        /// <summary>
        /// Width and height of the chart in local units; the height also scales rates to y.
        /// </summary>
        readonly Vector2 _chartSize = new Vector2(9.91f, 179f);

        [Inject] readonly DiContainer _diContainer;
        [Inject] ExchangeGameController _gameController;

        [SerializeField] LineRenderer _lineRenderer;

        [SerializeField] ExchangeChartCurrentRate _currentRateView;
        [SerializeField] ExchangeChartCurrentRate _currentTransactionView;

        [SerializeField] Transform _slidingArea;

        [SerializeField] Transform _timeLabelsParent;
        [SerializeField] GameObject _timeLabelPrefab;

        GenericPool<ExchangeChartTimeLabel> _timeLabelsPool;

        /// <summary>
        /// Horizontal spacing between points: 9.91 / 432 ≈ 0.0229, so 432 points span the chart
        /// width.
        /// </summary>
        float _chartOffset { get { return (_chartSize.x / 432); } }

        void OnEnable()
        {
            _gameController.OnTransactionOpened += TransactionOpenedHandler;
            _gameController.OnTransactionClosed += TransactionClosedHandler;
        }

        void OnDisable()
        {
            _gameController.OnTransactionOpened -= TransactionOpenedHandler;
            _gameController.OnTransactionClosed -= TransactionClosedHandler;
        }

        void Awake()
        {
            // The pool is built by the container with the prefab, 5 and the parent as constructor
            // arguments.
            _timeLabelsPool = _diContainer.Instantiate<GenericPool<ExchangeChartTimeLabel>>
                (new object[]{ _timeLabelPrefab, 5, _timeLabelsParent });
        }

        void TransactionOpenedHandler()
        {
            RefreshTransactionView();
            _currentTransactionView.gameObject.SetActive(true);
        }

        void TransactionClosedHandler()
        {
            _currentTransactionView.gameObject.SetActive(false);
        }

        /// <summary>
        /// Index 0 is the latest rate, drawn at x = 0, and older rates run to the left. The list
        /// must not be empty, because index 0 is read.
        /// </summary>
        public void RefreshChart(List<ExchangeValue> chartValues)
        {
            var chartPoints = GetPositions(chartValues);

            _lineRenderer.positionCount = chartPoints.Length;
            _lineRenderer.SetPositions(chartPoints);

            var currentPointY = GetChartPosY(chartValues[0].Value);
            // Keeps the latest point near the view: y = -pointY + 2.8, clamped to [-179, 0]. A
            // rate of 1.5 gives pointY 89.5 and an offset of -86.7; a rate of 1.01 gives pointY
            // 1.79 and an offset of 1.01, which clamps to 0.
            _slidingArea.transform.localPosition = new Vector3(0, Mathf.Clamp(-currentPointY + 2.8f, -_chartSize.y, 0), 0);
            _currentRateView.Refresh(chartValues[0].Value, currentPointY);
            RefreshTransactionView();

            RefreshTimeLabels(chartValues);
        }

        void RefreshTransactionView()
        {
            if (!_gameController.IsTransactionOpened)
            {
                return;
            }

            var startValue = _gameController.Transaction.StartValue.Value;
            _currentTransactionView.Refresh(startValue, GetChartPosY(startValue));
        }

        void RefreshTimeLabels(List<ExchangeValue> chartValues)
        {
            _timeLabelsPool.ReleaseAllObjects();
            // Only entries with a label get a marker. All pooled labels are released first, so
            // labels from the previous refresh do not pile up.
            foreach (var item in chartValues.Where(a => a.Label != string.Empty))
            {
                var label = _timeLabelsPool.GetObjectFromPool();
                label.SetLabel(item.Label);
                label.transform.SetParent(_timeLabelsParent);
                label.transform.localPosition = new Vector3(GetPositionX(chartValues.IndexOf(item)), 0f, 0f);
            }
        }

        Vector3[] GetPositions(List<ExchangeValue> chartValues)
        {
            Vector3[] points = new Vector3[chartValues.Count];
            for (int i = chartValues.Count - 1; i >= 0; i--)
            {
                points[i] = new Vector3(GetPositionX(i), GetChartPosY(chartValues[i].Value), 0);
            }

            return points;
        }

        float GetPositionX(int index)
        {
            return -(_chartOffset * index);
        }

        float GetChartPosY(float value)
        {
            // A rate of 1 sits at y = 0, and every 0.01 above it adds 1.79 units.
            return (value - 1) * _chartSize.y;
        }
    }
}
