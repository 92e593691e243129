/*
 * Shared behaviour for pages that pick a look. The page remembers the sex seen when it last closed
 * and clears the popup's look if the sex has changed since then. It scales the completion button
 * in or out, and listens to look changes while active to reveal that button. Subclasses supply the
 * preview character.
 */
using Zenject;
using Character;
using UnityEngine;
using UserData;
using DG.Tweening;
using TMPro;

namespace Popups.PickCharacterLook
{
	public abstract class AbstractPersonLookPage : AbstractPersonEditorPage
	{
		[SerializeField] protected Transform _completionPageButton;

		[SerializeField] private TextMeshPro _nameLabel;

		[SerializeField] private PickPersonPreview _pickPersonPreview;

		private Sex _cachedSex;

		private Tween _completionPageButtonTween;

		public abstract CharacterLoader GetPersonPreview();

		public bool IsSexChanged
		{
			get
			{
				return PopupController.Sex != _cachedSex;
			}
		}

		public void SetCachedSex(Sex sex)
		{
			_cachedSex = sex;
		}

		public override void Activate()
		{
			base.Activate();

			if (IsSexChanged)
			{
				PopupController.PersonLook = null;
			}

			// The button shows only when a look exists and the sex is unchanged; in the changed
			// case the look was cleared just above.
			SetCompetePageButtonState(!object.ReferenceEquals(PopupController.PersonLook, null) && !IsSexChanged);

			PopupController.OnPersonLookChanged += PersonLookChangedHandler;

			if (_nameLabel != null)
			{
				_nameLabel.text = PopupController.Name;
			}

			_pickPersonPreview.Refresh();			
		}

		public override void Deactivate()
		{
			base.Deactivate();

			PopupController.OnPersonLookChanged -= PersonLookChangedHandler;

			// Caching on close means IsSexChanged is true on the next Activate only if the sex was
			// edited on another page in between.
			_cachedSex = PopupController.Sex;
		}

		private void PersonLookChangedHandler()
		{
			if (object.ReferenceEquals(PopupController.PersonLook, null))
				return;

			SetCompetePageButtonState(true);
		}
		
		protected void SetCompetePageButtonState(bool state)
		{
			if (_completionPageButton == null)
				return;

			var scale = state ? Vector3.one : Vector3.zero;
			var ease = state ? Ease.OutBack : Ease.InBack;

			if (_completionPageButtonTween != null)
			{
				_completionPageButtonTween.Kill();
			}

			_completionPageButtonTween = _completionPageButton.DOScale(scale, 0.2f).SetEase(ease).OnComplete(() => { _completionPageButtonTween = null; });
		}
	}
}
