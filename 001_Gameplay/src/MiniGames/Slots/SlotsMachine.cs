/*
 * Starts every reel together with staggered stop times. The coroutine finishes once the last reel
 * has had time to stop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace MiniGames.Slots
{
    public class SlotsMachine : MonoBehaviour
    {
        private const float SpinTime = 1f;
        private const float SpinOffsetTime = 0.6f;
        
        [SerializeField] private List<SlotsBarrel> _barrels = new List<SlotsBarrel>();

        /// <summary>
        /// values must hold at least one entry per reel. Reel i spins for 1 + 0.6·i seconds, so
        /// three reels stop at 1, 1.6 and 2.2 s, and the coroutine waits 2.2 s.
        /// </summary>
        public IEnumerator SpinCoroutine(ReadOnlyCollection<SlotsValue> values)
        {
            for (int i = 0; i < _barrels.Count; i++)
            {
                _barrels[i].Spin(values[i], SpinTime + i * SpinOffsetTime);
            }

            yield return new WaitForSeconds(SpinTime + (_barrels.Count - 1) * SpinOffsetTime);
        }
    }
}
