/*
 * First editor page. A radio group maps value 0 to Male and 1 to Female, and any other value to
 * Unknown; its changes write the sex to the popup. The completion button scales in once the popup
 * holds a known sex.
 */
using DG.Tweening;
using UnityEngine;

namespace Popups.PickCharacterLook
{
	public class PickSexPage : AbstractPersonEditorPage
	{
		[SerializeField] protected Transform _completionPageButton;

		[SerializeField] private RadioGroup _sexRadioGroup;

		private Tween _completionPageButtonTween;

		protected Sex _sex
		{
			get
			{
				switch(_sexRadioGroup.Value)
				{
					case 0 :  return Sex.Male;
					case 1 :  return Sex.Female;
					default : return Sex.Unknown;
				}
			}

			set
			{
				switch(value)
				{
					case Sex.Male : 	 _sexRadioGroup.PickValue(0); break;
					case Sex.Female : 	 _sexRadioGroup.PickValue(1); break;
					// Any other sex picks -1, which the getter reads back as Unknown.
					default: 	 _sexRadioGroup.PickValue(-1); break;
				}
			}
		}

		public override void Activate()
		{
			PopupController.OnSexChanged += CompletionHandler;
			_sexRadioGroup.OnValueChanged += SexValueChangedHandler;

			base.Activate();

			_sex = PopupController.Sex;

			// Called directly so the button state is right even if no change event fires on
			// activation.
			CompletionHandler();
		}

		public override void Deactivate()
		{
			PopupController.OnSexChanged -= CompletionHandler;
			_sexRadioGroup.OnValueChanged -= SexValueChangedHandler;
			
			base.Deactivate();
		}

		protected virtual void CompletionHandler()
		{
			var isSelectedSex = PopupController.Sex != Sex.Unknown;
			
			SetCompetePageButtonState(isSelectedSex);
		}

		protected void SetCompetePageButtonState(bool state)
		{
			var scale = state ? Vector3.one : Vector3.zero;
			var ease = state ? Ease.OutBack : Ease.InBack;

			// A running tween is killed before the next one starts, so quick toggles do not
			// overlap; the button then eases over 0.2 s to full or zero scale.
			if (_completionPageButtonTween != null)
			{
				_completionPageButtonTween.Kill();
			}

			_completionPageButtonTween = _completionPageButton.DOScale(scale, 0.2f).SetEase(ease).OnComplete(() => { _completionPageButtonTween = null; });
		}

		private void SexValueChangedHandler()
		{
			PopupController.Sex = _sex;
		}
	}
}
