/*
 * Extends the sex page with a name field capped at 30 characters. The completion button shows only
 * once a sex is picked and a name has been entered.
 */
using InAppPurchasing;
using UnityEngine;
using Zenject;

namespace Popups.PickCharacterLook
{
	public class PickSexAndNamePage : PickSexPage
	{
		[Inject] private readonly ITextInput _textInput;
		[SerializeField] TextMeshProInput _nameLabel;

		private string _name = string.Empty;

		private void OnDisable()
		{
			_textInput.StopInput();
		}

		public override void Activate()
		{
			PopupController.OnNameChanged += CompletionHandler;
			_nameLabel.OnTextChanged += NameChangedHandler;
			_nameLabel.Text = PopupController.Name;

			base.Activate();
		}

		public override void Deactivate()
		{
			PopupController.OnNameChanged -= CompletionHandler;
			_nameLabel.OnTextChanged -= NameChangedHandler;

			base.Deactivate();
		}

		private void NameChangedHandler(string name)
		{
			// Past 30 characters, the text is rolled back to the last accepted name in both the
			// label and the input, and the popup still receives that accepted name.
			if (name.Length <= 30)	
			{
				_name = name;
			}
			else
			{
				_nameLabel.Text = _name;
				_textInput.SetText(_name);
			}

			PopupController.Name = _name;
		}

		protected override void CompletionHandler()
		{
			var isSelectedSex = _sex != Sex.Unknown;
			var isNameEntered = _nameLabel == null || (!string.IsNullOrEmpty(_nameLabel.Text) && _nameLabel.Text.Length >= 1);
					
			SetCompetePageButtonState(isSelectedSex && isNameEntered);
		}
	}
}
