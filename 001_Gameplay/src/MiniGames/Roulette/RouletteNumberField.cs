/*
 * A single-number bet that wins only on its own number and pays 36 times the stake, e.g. 10 on it
 * gives 360. It glows alone under a dragged chip.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
	public class RouletteNumberField
	: AbstractRouletteField
	{
		[Inject] private readonly SoundManager _soundManager;
		
		[SerializeField] private int _number;

		protected override int WinRate => 36;
		
		public int Number => _number;

		public override bool IsWin(RouletteCell cell)
		{
			return _number == cell.Value;
		}

		public override List<AbstractRouletteField> GetGlowFields()
		{
			return new List<AbstractRouletteField> {this};
		}
	}
}
