/*
 * Tracks the table-wide bet. Every chip placed on any field is appended here in order, which
 * drives the total and last bet, undo of the newest chip, and a cap on the picked denomination.
 * Fields own and release their chips; the table only tracks them. The payout for a result sums
 * TotalWin over the winning fields.
 */
#pragma warning disable 67

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UserData;
using Zenject;

namespace MiniGames.Roulette
{
	public class RouletteTable
	: MonoBehaviour
	{
		[Inject] private readonly UserWalletService _userWalletService;
		[Inject] private readonly RouletteChipFactory _chipFactory;

		[SerializeField] private List<AbstractRouletteField> _fields = new List<AbstractRouletteField>();
		private List<RouletteChip> _chips = new List<RouletteChip>();

		public event Action OnBetChanged = delegate {};
		public event Action<RouletteChipPar> OnPickChip = delegate {};

		public RouletteChipPar CurrentChipPar { get; private set; }

		public void PickChip(RouletteChipPar chipPar)
		{
			CurrentChipPar = chipPar;
			OnPickChip(chipPar);
		}

		public RouletteChip GetChip()
		{
			return _chipFactory.GetChip(CurrentChipPar);
		}

		public void ChipPlaced(RouletteChip chip)
		{
			_chips.Add(chip);
			BetChanged();
		}

		public void Reset()
		{
			_fields.ForEach(a => a.Reset());
			_chips.Clear();
			BetChanged();
		}

		public void ResetLast()
		{
		    if(_chips.IsNullOrEmpty())
		        return;
		    
			var chip = _chips.Last();
			// Undo releases the chip through its field before the chip is dropped from this list.
			chip.Undo();
			
			_chips.Remove(chip);
			BetChanged();
		}

		private void BetChanged()
		{
			// Finds the largest denomination the unspent money covers. If the current pick
			// compares greater as an enum value, it is lowered to that one.
			var pickedChip = _chipFactory.GetMaxChipPar(_userWalletService.Money - GetTotalBet());
			if (CurrentChipPar > pickedChip)
				PickChip(pickedChip);
       
			OnBetChanged();
		}

        public int GetTotalBet()
        {
	        var result = 0;
	        _chips.ForEach(a => result += a.Par);
	        return result;
		}

		public int GetLastBet()
		{
		    return _chips.IsNullOrEmpty() ? 0 : _chips.Last().Par;
		}

		public int GetTotalGain(RouletteCell cell)
        {
	        var result = 0;
	        GetWinFields(cell).ForEach(a => result += a.TotalWin);
	        return result;
		}

		public int GetAvailableMoney()
		{
			// Clamped so a bet above the balance reads as 0, e.g. 100 money against a 150 bet.
			return Mathf.Clamp(_userWalletService.Money - GetTotalBet(), 0, int.MaxValue);
		}

		private List<AbstractRouletteField> GetWinFields(RouletteCell cell)
		{
			return _fields.Where(a => a.IsWin(cell)).ToList();
		}
	}
}
