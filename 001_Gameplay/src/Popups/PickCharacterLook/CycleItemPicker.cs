/*
 * A left/right picker over item indexes 0 to maxValue-1 that wraps at both ends and shows a
 * localized, sex-specific title and item label. Init must run first to set the range and the
 * title. SetValue changes the value silently, while NextValue and PrevValue also raise
 * OnValueChanged.
 */
using System;
using TMPro;
using UnityEngine;
using Zenject;
using Localization;

namespace Popups.PickCharacterLook
{
	public class CycleItemPicker : MonoBehaviour
	{
		[Inject] protected readonly ILocalizationController _localizationController;
		[SerializeField] protected LookCreationPage _lookCreationPage;
		
		[Header("Title")]
		[SerializeField] private TextMeshPro _itemTitleLabel;
		[SerializeField] private string _itemTitleLabelFormatKeyMale;
		[SerializeField] private string _itemTitleLabelFormatKeyFemale;
		
		[Header("Picked item")]
		[SerializeField] protected TextMeshPro _itemLabel;
		
		[SerializeField] protected string _itemLabelFormatKeyMale;
		[SerializeField] private string _itemLabelFormatKeyFemale;
		
		/// <summary>
		/// Starts with an empty handler, so raising the event never needs a null check.
		/// </summary>
		public event Action OnValueChanged = () => { };

		private int _maxValue;
		private int _value;

		public int Value
		{
			get { return _value; }
			private set
			{
				// Wrap-around: with _maxValue 5, stepping up from 4 gives 0 and stepping down from
				// 0 gives 4.
				if (value >= _maxValue)
					value = 0;
				
				if (value < 0)
					value = _maxValue - 1;
				
				_value = value;
				
				SetValueLabel(value);
			}
		}

		protected virtual void SetValueLabel(int value)
		{
			switch(_lookCreationPage.PopupController.Sex)
			{
				// Labels are one-based, so index 2 is formatted into the key's text as "3". A sex
				// other than Male or Female leaves the label unchanged.
				case Sex.Male: _itemLabel.text = string.Format(_localizationController.GetText(_itemLabelFormatKeyMale), (value + 1).ToString()); break;
				case Sex.Female: _itemLabel.text = string.Format(_localizationController.GetText(_itemLabelFormatKeyFemale), (value + 1).ToString()); break;
			}
		}

		public void Init(int maxValue)
		{
			_maxValue = maxValue;

			_itemTitleLabel.text = (_lookCreationPage.PopupController.Sex == Sex.Male) ? _localizationController.GetText(_itemTitleLabelFormatKeyMale) : _localizationController.GetText(_itemTitleLabelFormatKeyFemale);
		}

		public void SetValue(int value)
		{
			Value = value;
		}

		public void NextValue()
		{
			Value++;
			OnValueChanged();
		}

		public void PrevValue()
		{
			Value--;
			OnValueChanged();
		}
	}
}
