/*
 * Immutable description of one chip denomination: its enum key, its numeric value and the two
 * sprite colors that RouletteChip.Init applies.
 */
using UnityEngine;

namespace MiniGames.Roulette
{
	public class RouletteChipParData
	{
		public RouletteChipPar ChipPar { get; private set; }
		public int Par { get; private set; }

		public Color OuterColor { get; private set; }
		public Color InnerColor { get; private set; }

		public RouletteChipParData(RouletteChipPar chipPar, int par, Color outerColor, Color innerColor)
		{
			ChipPar = chipPar;
			Par = par;

			OuterColor = outerColor;
			InnerColor = innerColor;
		}
	}
}
