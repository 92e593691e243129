/*
 * Swaps one fail slot between its idle object and its fail object: true shows the fail object.
 */
using UnityEngine;

namespace MiniGames {
    public class MiniGameFailView : MonoBehaviour {
        [SerializeField] private GameObject _idleObj;
        [SerializeField] private GameObject _failObj;

        public void SetState(bool state) {
            _idleObj.SetActive(!state);
            _failObj.SetActive(state);
        }
    }
}
