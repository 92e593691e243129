/*
 * A radio button whose palette sprites are all tinted to one colour by SetColor.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Popups.PickCharacterLook
{
	public class ColorRadioButton : RadioButton
	{
		[SerializeField] private List<tk2dBaseSprite> _paleteSprites;

		public void SetColor(Color color)
		{
			_paleteSprites.ForEach(a => a.color = color);
		}
	}
}
