/*
 * Start-rate marker for an open trade. It positions itself like the current-rate marker, then
 * colours all its sprites green when the controller's transaction state is true and red otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace MiniGames.Exchange
{
    public class ExchangeChartTransactionRate : ExchangeChartCurrentRate
    {
        readonly Color PositiveColor = new Color(0.28f, 0.46f, 0.19f);
        readonly Color NegativeColor = new Color(0.84f, 0.24f, 0.26f);

        [SerializeField] List<tk2dBaseSprite> _sprites = new List<tk2dBaseSprite>();

        [Inject] readonly ExchangeGameController _gameController;
        
        public override void Refresh(float value, float pos)
        {
            base.Refresh(value, pos);

            // With no open trade the colours stay as they were last set.
            if (!_gameController.IsTransactionOpened)
            {
                return;
            }

            var color = _gameController.GetTransactionState() ? PositiveColor : NegativeColor;

            _sprites.ForEach(a => a.color = color);
        }
    }
}
