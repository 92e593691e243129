/*
 * Base for a betting spot on the roulette table. A tap takes a chip of the table's currently
 * picked denomination, stacks it here and reports it to the table. The spot pays the sum of its
 * chips' values times a win rate set by the subclass. Subclasses decide which result cells win and
 * which spots light up while a chip is dragged over this one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
	public abstract class AbstractRouletteField
		: AbstractButton
	{
		[Inject] private readonly RouletteTable _table;
		[Inject] private readonly RouletteChipFactory _chipFactory;
		
		[SerializeField] private tk2dBaseSprite _glowSprite;

		protected abstract int WinRate { get; }

		/// <summary>
		/// Chips stacked on this spot, in placement order. Reset and RemoveChip hand them back to
		/// the factory pool.
		/// </summary>
		private List<RouletteChip> _chips = new List<RouletteChip>();

		private bool IsEmpty => _chips.IsNullOrEmpty();
		private int TotalBet
		{
			get
			{
				if (IsEmpty)
					return 0;

				var result = 0;
				_chips.ForEach(a => result += a.Par);
				return result;
			}
		}

		/// <summary>
		/// E.g. chips of 5, 10 and 25 with a win rate of 36 give 40 * 36 = 1440.
		/// </summary>
		public int TotalWin => TotalBet * WinRate;

		public void Reset()
		{
			_chips.ForEach(a => _chipFactory.ReleaseChip(a));
			_chips.Clear();
		}

		protected override void ButtonAction()
		{
			// GetChip returns null when the picked denomination has no entry, and AddChip then
			// does nothing.
			AddChip(_table.GetChip());
		}

		public void AddChip(RouletteChip chip)
		{
			if (chip == null)
				return;

			chip.SetField(this);
			
			chip.transform.SetParent(transform);
			chip.transform.localScale = Vector3.one * 0.5f;
			
			_soundManager.PlaySfx("s_roulette_doBet");

			_chips.Add(chip);
			_table.ChipPlaced(chip);
			
			RedrawChips();
		}

		public void RemoveChip(RouletteChip chip)
		{
			if (!_chips.Contains(chip))
				return;

			_chips.Remove(chip);
            _chipFactory.ReleaseChip(chip);
			RedrawChips();
		}

		private void RedrawChips()
		{
			for (var i = 0; i < _chips.Count; i++)
			{
				// Offsets each chip by its index so the stack fans up and left with falling z. The
				// third chip (i = 2) sits at (-0.1, 0.1, -0.4).
				_chips[i].transform.localPosition = new Vector3(-0.05f, 0.05f, -0.2f) * i;
			}
		}

		public void SetGlowValue(float alpha)
		{
			if (_glowSprite == null)
				return;

			_glowSprite.SetAlpha(Mathf.Clamp01(alpha));
		}

		public abstract bool IsWin(RouletteCell cell);
		public abstract List<AbstractRouletteField> GetGlowFields();
	}
}
