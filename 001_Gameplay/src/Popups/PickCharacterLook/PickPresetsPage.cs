/*
 * Preset-based look picking. Each preset is a radio button that yields a PersonLook: either a
 * fixed preset id for the current sex or a freshly generated random look. Picking a preset writes
 * its look to the popup. The page keeps a lazily made preview pool per sex and hands previews to
 * the presets on Activate. With no look yet, the first preset is chosen; otherwise the preset
 * whose look equals the current one is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Character;
using UnityEngine;
using Zenject;
using UserData;

namespace Popups.PickCharacterLook
{
	public abstract class AbstactPersonPreset : RadioButton
	{
		[SerializeField] protected AbstractPersonLookPage _personLookPage;

		public abstract PersonLook PersonLook { get; }

		public virtual void Refresh(){}
	}

	public class PersonPreset : AbstactPersonPreset
	{
		[Inject] private readonly PersonLookFactory _personLookFactory;

		[SerializeField] private int _presetId;
		[SerializeField] private tk2dBaseSprite _bgSprite;

		/// <summary>
		/// Evaluated on every read, so the look always follows the popup's current sex.
		/// </summary>
		public override PersonLook PersonLook { get { return _personLookFactory.GetLookPreset(_personLookPage.PopupController.Sex, _presetId); } }

		public override void Refresh()
		{
			// Each preset takes its own preview from the page's current pool and shows its look
			// under itself, without the forced smile.
			var characterLoader = _personLookPage.GetPersonPreview();

			characterLoader.transform.SetParent(transform);
			characterLoader.transform.localScale = Vector3.one;
			characterLoader.transform.localPosition = Vector3.back * 0.1f;

			characterLoader.Load(PersonLook);
			characterLoader.SetForcedSmile(false);
		}

		public override void Activate()
		{
			// A selected preset gets a light green background; Deactivate restores white.
			_bgSprite.color = new Color(0.77f, 0.9f, 0.71f, 1f);
		}

		public override void Deactivate()
		{
			_bgSprite.color = Color.white;
		}
	}

	public class PersonRandom : AbstactPersonPreset
	{
		[Inject] private readonly PersonLookFactory _personLookFactory;

		/// <summary>
		/// Each read generates a new random look for the current sex.
		/// </summary>
		public override PersonLook PersonLook { get { return _personLookFactory.GetRandomLook(_personLookPage.PopupController.Sex); } }
	}

	public class PickPresetsPage : AbstractPersonLookPage
	{
		[Inject] private readonly DiContainer _diContainer;
		[Inject] private readonly PersonLookFactory _personLookFactory;

		[SerializeField] private RadioGroup _presetsRadioGroup;
		
		private GenericPool<CharacterLoader> _currentPersonPreviewsPool;

		private GenericPool<CharacterLoader> _malePersonPreviewsPool;
		private GenericPool<CharacterLoader> _femalePersonPreviewsPool;

		[SerializeField] private List<AbstactPersonPreset> _presets = new List<AbstactPersonPreset>();

		private void OnEnable()
		{
			_presetsRadioGroup.OnValueChanged += PresetChangedHandler;
		}

		private void OnDisable()
		{
			_presetsRadioGroup.OnValueChanged -= PresetChangedHandler;
		}

		public override void Activate()
		{
			// The pool must match the sex before the presets Refresh, because their previews come
			// from it.
			InitCurrentPersonPreviewsPool();

			_presets.ForEach(a => a.Refresh());

			base.Activate();

			if (object.Equals(PopupController.PersonLook, null))
			{
				// On first entry, the first preset in the list supplies the look and is selected.
				PopupController.PersonLook = _presets[0].PersonLook;
				_presetsRadioGroup.PickRadioButton(_presets[0]);
			}
			else
			{
				// If no preset matches, FirstOrDefault gives null and that null is passed to
				// PickRadioButton.
				_presetsRadioGroup.PickRadioButton(_presets.FirstOrDefault(a => a.PersonLook == PopupController.PersonLook));
			}
		}

		public override void Deactivate()
		{
			// Previews are returned to the pool before base.Deactivate, freeing them for the next
			// Activate, which refreshes the presets again.
			_currentPersonPreviewsPool.ReleaseAllObjects();

			base.Deactivate();
		}

		private void PresetChangedHandler()
		{
			var preset = _presetsRadioGroup.GetCurrentButton<AbstactPersonPreset>();

			// With no current button, nothing is selected and the look is left as it is.
			if (preset == null)
				return;

			PopupController.PersonLook = preset.PersonLook;
		}

		private void InitCurrentPersonPreviewsPool()
		{
			switch (PopupController.Sex)
			{
				case Sex.Male:

					if (_malePersonPreviewsPool == null)
					{
						_malePersonPreviewsPool = _diContainer.Instantiate<GenericPool<CharacterLoader>>(new object[]
						{
							_personLookFactory.GetCharacterCreationPrefab(Sex.Male),
							8,
							transform
						});
					}

					_currentPersonPreviewsPool = _malePersonPreviewsPool;
				break;

				case Sex.Female:

					if (_femalePersonPreviewsPool == null)
					{
						_femalePersonPreviewsPool = _diContainer.Instantiate<GenericPool<CharacterLoader>>(new object[]
						{
							_personLookFactory.GetCharacterCreationPrefab(Sex.Female),
							8,
							transform
						});
					}

					_currentPersonPreviewsPool = _femalePersonPreviewsPool;
				break;
			}
		}

		public override CharacterLoader GetPersonPreview()
		{
			return _currentPersonPreviewsPool.GetObjectFromPool();
		}
	}
}
