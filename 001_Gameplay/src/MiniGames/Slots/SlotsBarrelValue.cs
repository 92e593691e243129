/*
 * One face on a slot reel. It pairs a symbol with its local angle, which SlotsBarrel uses to land
 * on that face.
 */
using UnityEngine;

namespace MiniGames.Slots
{
    public class SlotsBarrelValue : MonoBehaviour
    {
        [SerializeField] private SlotsValue _slotsValue;

        public SlotsValue SlotsValue => _slotsValue;

        /// <summary>
        /// Moves a negative y angle into the 0 to 360 range.
        /// </summary>
        public float Angle => transform.localEulerAngles.y < 0
            ? transform.localEulerAngles.y + 360
            : transform.localEulerAngles.y;

        public void SetAngle(float angle)
        {
            transform.localEulerAngles = new Vector3(0, angle, 0);
        }
    }
}
