/*
 * A multi-number bet: it wins when the result matches any listed number field and pays its
 * configured rate. While a chip hovers over it, it lights those number fields, plus itself when
 * _isSelfGlowing is set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
	public class RouletteCustomNumbersField
	: AbstractRouletteField
	{
		[SerializeField] private bool _isSelfGlowing;
		[SerializeField] private int _winRate;
		[SerializeField] private List<RouletteNumberField> _numbers = new List<RouletteNumberField>();

		protected override int WinRate => _winRate;

		public override bool IsWin(RouletteCell cell)
		{
			return _numbers.Any(a => a.Number == cell.Value);
		}

		public override List<AbstractRouletteField> GetGlowFields()
		{
			var fields = new List<AbstractRouletteField>(_numbers);
			if (_isSelfGlowing)
				fields.Add(this);

			return fields;
		}
	}
}
