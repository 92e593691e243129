/*
 * Table text labels. The base class shows the total bet through a localized template. The spin
 * screen overrides that with a plain dollar figure and shows the payout when a spin result
 * arrives. The table screen adds the last bet and refreshes on every bet change.
 */
using Localization;
using TMPro;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
	public class AbstractRouletteUI
	: MonoBehaviour
	{
        [SerializeField] protected TextMeshPro _totalBetLabel;

		[Inject] protected readonly ILocalizationController _localizationController;
		[Inject] protected readonly RouletteTable _table;

		public virtual void Refresh()
		{
            // The localized text is a format string that takes the total bet as its first
            // argument.
            _totalBetLabel.text = string.Format(_localizationController.GetText("Minigame.Casino.Roulette.TotalBet"), _table.GetTotalBet());
		}
	}

	public class RouletteSpinUI
	: AbstractRouletteUI
	{
		[SerializeField] private TextMeshPro _gainLabel;

		[Inject] private readonly RouletteMachine _roulette;
		[Inject] private new readonly RouletteTable _table;

		private void OnEnable()
		{
			_gainLabel.text = string.Empty;
			_roulette.OnSpinResult += SpinResultHandler;
		}

		private void OnDisable()
		{
			_roulette.OnSpinResult -= SpinResultHandler;
		}

		public void Reset()
		{
			_gainLabel.text = string.Empty;
		}

		public override void Refresh()
		{
			_totalBetLabel.text = $"{_table.GetTotalBet()}$";
		}

		private void SpinResultHandler(RouletteCell cell)
		{
			// Shows 0$ when no field wins on this cell.
			_gainLabel.text = $"{_table.GetTotalGain(cell)}$";
		}
	}

	public class RouletteTableUI
	: AbstractRouletteUI
    {
        [SerializeField] private TextMeshPro _lastBetLabel;

        private void OnEnable()
        {
	        // Only subscribes here, without refreshing, so the labels update at the next bet
	        // change.
	        _table.OnBetChanged += Refresh;
        }

        private void OnDisable()
        {
	        _table.OnBetChanged -= Refresh;
        }

        public override void Refresh()
        {
            base.Refresh();
            
            _lastBetLabel.text = string.Format(_localizationController.GetText("Minigame.Casino.Roulette.LastBet"), _table.GetLastBet());
        }
	}
}
