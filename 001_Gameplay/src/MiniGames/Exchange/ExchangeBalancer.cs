/*
 * Scene component holding one serialized UI object, bound for injection.
 */
using UnityEngine;

namespace MiniGames.Exchange {
    public class ExchangeBalancer : MonoBehaviour {
        [SerializeField] private GameObject _ui;
    }
}
