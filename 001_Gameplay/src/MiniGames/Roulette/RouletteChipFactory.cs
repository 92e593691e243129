/*
 * Makes and recycles chips: a pool built in Awake supplies chip objects, and a fixed table of
 * eight denominations, from 1 up to 500, gives each chip its value and colors. Callers look a
 * denomination up by enum, turn a money amount into the largest denomination it covers, and
 * release chips back to the pool when they leave the table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using Random = System.Random;

namespace MiniGames.Roulette
{
    public class RouletteChipFactory
        : MonoBehaviour
    {
        [Inject] private readonly DiContainer _diContainer;
        [SerializeField] private GameObject _chipPrefab;

        private GenericPool<RouletteChip> _chipsPool;

        /// <summary>
        /// Kept in ascending value order, which GetMaxChipPar relies on.
        /// </summary>
        private readonly List<RouletteChipParData> _chipsParData = new List<RouletteChipParData>
        {
            new RouletteChipParData(RouletteChipPar.bet1, 1, new Color(0.95f, 0.91f, 0.88f), new Color(0.87f, 0.85f, 0.82f)),
            new RouletteChipParData(RouletteChipPar.bet5, 5, new Color(0.95f, 0.13f, 0.13f), new Color(0.74f, 0.17f, 0.17f)),
            new RouletteChipParData(RouletteChipPar.bet10, 10, new Color(0.13f, 0.4f, 0.95f), new Color(0.22f, 0.43f, 0.76f)),
            new RouletteChipParData(RouletteChipPar.bet25, 25, new Color(0.31f, 0.63f, 0f), new Color(0.22f, 0.53f, 0.11f)),
            new RouletteChipParData(RouletteChipPar.bet50, 50, new Color(0.11f, 0.68f, 0.78f), new Color(0.24f, 0.62f, 0.64f)),
            new RouletteChipParData(RouletteChipPar.bet100, 100, new Color(0.26f, 0.26f, 0.27f), new Color(0.19f, 0.19f, 0.2f)),
            new RouletteChipParData(RouletteChipPar.bet250, 250, new Color(0.57f, 0f, 0.59f), new Color(0.42f, 0.06f, 0.43f)),
            new RouletteChipParData(RouletteChipPar.bet500, 500, new Color(1f, 0.25f, 0f), new Color(0.77f, 0.16f, 0f)),
        };
        
        private void Awake()
        {
            // Created through the container so the pool receives its injections.
            _chipsPool = _diContainer.Instantiate<GenericPool<RouletteChip>>(new object[] {_chipPrefab, 5, transform});
        }

        private RouletteChipParData GetChipParData(RouletteChipPar chipPar)
        {
            // Returns null for a denomination with no entry, such as none.
            return _chipsParData.FirstOrDefault(a => a.ChipPar == chipPar);
        }

        public int GetChipParAsInt(RouletteChipPar chipPar)
        {
            var data = GetChipParData(chipPar);
            // An unknown denomination counts as 0, which any non-negative balance covers.
            return data == null ? 0 : data.Par;
        }

        public RouletteChipPar GetMaxChipPar(int money)
        {
            // Takes the last entry not above the money: 120 gives bet100, and 0 gives none.
            var data =_chipsParData.LastOrDefault(a => a.Par <= money);
            return data == null ? RouletteChipPar.none : data.ChipPar;
        }

        public RouletteChip GetChip(RouletteChipPar chipPar)
        {
            var chipParData = GetChipParData(chipPar);
            // Callers must handle null; AbstractRouletteField.AddChip ignores a null chip.
            if (chipParData == null)
                return null;

            var chip = _chipsPool.GetObjectFromPool();
            chip.Init(chipParData);
            return chip;
        }

        public void ReleaseChip(RouletteChip chip)
        {
            _chipsPool.ReleaseObject(chip);
        }
    }
}
