/*
 * A pooled chip. Init copies a denomination's value to the label and its two colors to the outer
 * and inner sprites. The field the chip is stacked on is recorded so Undo can hand it back for
 * release.
 */
using TMPro;
using UnityEngine;
using Zenject;

namespace MiniGames.Roulette
{
	public class RouletteChip
	: MonoBehaviour
	{
        [Inject] private readonly RouletteChipFactory _chipFactory;

		[SerializeField] private TextMeshPro _parLabel;

		private RouletteChipParData _chipParData;

		private AbstractRouletteField _field;

		[SerializeField]
		private System.Collections.Generic.List<tk2dBaseSprite> _outerSprites = new System.Collections.Generic.List<tk2dBaseSprite>();
		[SerializeField]
		private System.Collections.Generic.List<tk2dBaseSprite> _innerSprites = new System.Collections.Generic.List<tk2dBaseSprite>();

		public int Par => _chipParData.Par;

		public void Init(RouletteChipParData chipParData)
		{
			_chipParData = chipParData;
			_parLabel.text = _chipParData.Par.ToString();

			_outerSprites.ForEach(a => a.SetColor(_chipParData.OuterColor));
			_innerSprites.ForEach(a => a.SetColor(_chipParData.InnerColor));
		}

		public void SetField(AbstractRouletteField field)
		{
			_field = field;
		}

		public void Undo()
		{
			// Needs SetField to have run first. RouletteTable.ResetLast undoes chips through this
			// call.
			_field.RemoveChip(this);
		}
	}
}
