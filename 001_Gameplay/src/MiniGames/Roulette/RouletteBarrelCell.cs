/*
 * A wheel pocket hit by the ball's raycast. InCellPos maps a fixed local offset to a world rest
 * point that turns with the cell.
 */
using UnityEngine;

namespace MiniGames.Roulette
{
    [RequireComponent(typeof(BoxCollider))]
    public class RouletteBarrelCell
    : MonoBehaviour
    {
        private readonly Vector3 _ballPos = new Vector3(0f, 2.42f, -2f);

        [SerializeField] private int _cellId;
        public int CellId => _cellId;
        public Vector3 InCellPos => transform.TransformPoint(_ballPos);
    }
}
