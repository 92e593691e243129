/*
 * Holds serialized references to a trigger transform and its visual object, with no behaviour.
 */
using UnityEngine;

namespace MiniGames.Karaoke
{
    public class KaraokeSettings : MonoBehaviour
    {
        [SerializeField] private Transform _trigger;

        [SerializeField] private GameObject _triggerVisual;
    }
}
