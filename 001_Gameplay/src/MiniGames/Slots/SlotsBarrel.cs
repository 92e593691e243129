/*
 * Turns one slot reel so that it stops on a chosen symbol. It keeps track of the symbol it landed
 * on last time, so each new rotation starts from there.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace MiniGames.Slots
{
    public class SlotsBarrel : MonoBehaviour
    {
        private const int RotationsPerSecond = 5;

        [SerializeField] private Transform _barrelTransform;
        [SerializeField] private List<SlotsBarrelValue> _values = new List<SlotsBarrelValue>();

        private SlotsBarrelValue _currentBarrelValue;

        public void Spin(SlotsValue value, float time)
        {
            // Example: time 1.6 gives RoundToInt(8) = 8 full turns, which is 2880°. Times 1 and
            // 2.2 give 5 and 11 turns.
            float fullTurnsAngle = Mathf.RoundToInt(time * RotationsPerSecond) * 360f;

            float fromAngle = _currentBarrelValue == null ? 0 : _currentBarrelValue.Angle;

            // If several faces on the reel show the requested symbol, one of them is picked at
            // random.
            _currentBarrelValue = _values.Where(a => a.SlotsValue == value).ToList().GetRandomItem();

            float toAngle = _currentBarrelValue.Angle;

            // Subtracting the previous face's angle undoes the last stop before adding the new
            // one. Example: going from 90 to 270 with 8 turns gives 2880 - 90 + 270 = 3060° added
            // to the current rotation.
            float deltaRot = fullTurnsAngle - fromAngle + toAngle;

            _barrelTransform.DOLocalRotate(new Vector3(deltaRot, 0, 0), time, RotateMode.LocalAxisAdd);
        }
    }
}
