/*
 * Fills one log entry from a cell and the amount it earned, and reports its width for
 * RouletteLog's layout.
 */
using TMPro;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
    public class RouletteLogObject : MonoBehaviour
    {
        [Inject] private readonly RouletteCellDictionary _rouletteCellDictionary;
        
        [SerializeField] private tk2dBaseSprite _sprite;
        
        [SerializeField] private TextMeshPro _cellLabel;
        
        [SerializeField] private TextMeshPro _gainLabel;

        /// <summary>
        /// A fixed 1.05 plus the rendered width of the gain text, so longer amounts push later
        /// entries further right.
        /// </summary>
        public float Width => 1.05f + _gainLabel.renderedWidth;

        public void SetData(RouletteCell cell, int earned)
        {
            _sprite.color = _rouletteCellDictionary.GetCellColor(cell.Color);
            _cellLabel.text = cell.Value == -1 ? "00" : cell.Value.ToString();
            
            // Worked example: earned 5 shows "+5$", earned -5 shows "-5$", and 0 shows " 0$" with
            // a leading space.
            var sign = earned > 0 ? "+" : earned < 0 ? "-" : " ";
            
            _gainLabel.text = $"{sign}{Mathf.Abs(earned).ToString()}$";
        }
    }
}
