/*
 * Rebuilds the buttons from a colour list: one pooled button per colour is taken from the look
 * page, parented here and tinted, then the children are lined up along X.
 */
using System.Collections.Generic;
using Zenject;
using UnityEngine;

namespace Popups.PickCharacterLook
{
	public class ColorRadioGroup : RadioGroup
	{
		[SerializeField] private LookCreationPage _lookCreationPage;

		public void Init(List<Color> colors)
		{
			_radioButtons.Clear();
			
			foreach (var color in colors)
			{
				var buttonObj = _lookCreationPage.GetColorPickerButton();
				
				buttonObj.transform.SetParent(transform);

				buttonObj.transform.localPosition = Vector3.zero;

				buttonObj.SetColor(color);
				
				_radioButtons.Add(buttonObj);
			}

			// Registration runs after the list is filled, so every new button is linked to this
			// group.
			_radioButtons.ForEach(a => a.RegisterGroup(this));

			transform.AlignChildsByX(1f);
		}

		public void SetValue(int value)
		{
			PickValue(value);
		}
	}
}
