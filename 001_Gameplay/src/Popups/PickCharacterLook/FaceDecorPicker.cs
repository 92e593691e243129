/*
 * Keeps the numbered label for male looks; for other sexes it shows a make-up name looked up by a
 * zero-based key such as CreateCharacter.MakeUp.0.
 */
namespace Popups.PickCharacterLook
{
	public class FaceDecorPicker : CycleItemPicker
	{
		private const string MakeUpFormat = "CreateCharacter.MakeUp.{0}";
		
		protected override void SetValueLabel(int value)
		{
			if(_lookCreationPage.PopupController.Sex == Sex.Male)
				_itemLabel.text = string.Format(_localizationController.GetText(_itemLabelFormatKeyMale), (value + 1).ToString());
			else
			{
				_itemLabel.text = _localizationController.GetText(string.Format(MakeUpFormat, value.ToString()));
			}
		}
	}
}
