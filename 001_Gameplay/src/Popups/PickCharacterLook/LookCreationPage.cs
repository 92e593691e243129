/*
 * Free-form look editor. Six pickers (face, skin colour, hair, hair colour, face decor and decor
 * colour) edit the popup's PersonLook; the face and skin pickers are optional. Activate sizes the
 * pickers for the current sex and makes sure a look exists, randomizing one if there is none or
 * the sex changed. It then loads that look's parts into the pickers. Any picker change builds a
 * whole new PersonLook from the picker values. Colour buttons come from a lazily made pool, and
 * one preview character is kept per sex.
 */
using Zenject;
using Character;
using UserData;
using UnityEngine;

namespace Popups.PickCharacterLook
{
	public class LookCreationPage : AbstractPersonLookPage
	{
		[Inject] private readonly DiContainer _diContainer;
		[Inject] private readonly PersonLookFactory _personLookFactory;

		[SerializeField] private GameObject _colorPickerPrefab;
		
		[Header("Pickers")] 
		[SerializeField] private CycleItemPicker _faceId;
		[SerializeField] private ColorRadioGroup _skinColor;
		[SerializeField] private CycleItemPicker _hairId;
		[SerializeField] private ColorRadioGroup _hairColor;
		[SerializeField] private CycleItemPicker _faceDecorId;
		[SerializeField] private ColorRadioGroup _faceDecorColor;

		private GenericPool<ColorRadioButton> _colorPickerButtonsPool;
		private CharacterLoader _currentCharacterLoader;
		private CharacterLoader _maleCharacterLoader;
		private CharacterLoader _femaleCharacterLoader;

		private void OnEnable()
		{
			if (_faceId != null)
				_faceId.OnValueChanged += ChangeLookHandler;

			if (_skinColor != null)
				_skinColor.OnValueChanged += ChangeLookHandler;

			_hairId.OnValueChanged += ChangeLookHandler;
			_hairColor.OnValueChanged += ChangeLookHandler;

			_faceDecorId.OnValueChanged += ChangeLookHandler;
			_faceDecorColor.OnValueChanged += ChangeLookHandler;
		}

		private void OnDisable()
		{
			if (_faceId != null)
				_faceId.OnValueChanged -= ChangeLookHandler;

			if (_skinColor != null)
				_skinColor.OnValueChanged -= ChangeLookHandler;

			_hairId.OnValueChanged -= ChangeLookHandler;
			_hairColor.OnValueChanged -= ChangeLookHandler;

			_faceDecorId.OnValueChanged -= ChangeLookHandler;
			_faceDecorColor.OnValueChanged -= ChangeLookHandler;
		}

		public override void Activate()
		{
			// Ranges and colour buttons are set for the current sex before any values are loaded
			// into the pickers below.
			InitPickers(PopupController.Sex);

			base.Activate();

			if (object.ReferenceEquals(PopupController.PersonLook, null) || IsSexChanged)
			{
				// On a sex change, base.Activate has already cleared the look, so both cases get a
				// fresh random look for the current sex.
				PopupController.PersonLook = _personLookFactory.GetRandomLook(PopupController.Sex);
			}
			
			// SetValue on the cycle pickers does not raise OnValueChanged, so loading their values
			// does not rebuild the look.
			LoadPickersValues(PopupController.PersonLook);
		}

		private void InitPickers(Sex sex)
		{
			if (_faceId != null)
				_faceId.Init(_personLookFactory.GetFaceCount(sex));

			if (_skinColor != null)
				_skinColor.Init(_personLookFactory.GetSkinColors(sex));

			_hairId.Init(_personLookFactory.GetHairCount(sex));
			_hairColor.Init(_personLookFactory.GetHairColors(sex));

			_faceDecorId.Init(_personLookFactory.GetFaceDecorCount(sex));
			_faceDecorColor.Init(_personLookFactory.GetFaceDecorColors(sex));
		}

		private void LoadPickersValues(PersonLook personLook)
		{
			if (_faceId != null)
				_faceId.SetValue(personLook.FaceAndSkin.ItemId);

			if (_skinColor != null)
				_skinColor.SetValue(personLook.FaceAndSkin.ColorId);

			_hairId.SetValue(personLook.Hair.ItemId);
			_hairColor.SetValue(personLook.Hair.ColorId);

			_faceDecorId.SetValue(personLook.FaceDecor.ItemId);
			_faceDecorColor.SetValue(personLook.FaceDecor.ColorId);
		}

		private void ChangeLookHandler()
		{
			// If the face or skin picker is missing, the current look's values are used instead,
			// so those parts carry over unchanged.
			var faceId = _faceId == null ? PopupController.PersonLook.FaceAndSkin.ItemId : _faceId.Value;
			var faceColorId = _skinColor == null ? PopupController.PersonLook.FaceAndSkin.ColorId : _skinColor.Value;

			PopupController.PersonLook = new PersonLook(new PersonLookItem(faceId, faceColorId),
			                                            new PersonLookItem(_hairId.Value, _hairColor.Value),
			                                            new PersonLookItem(_faceDecorId.Value, _faceDecorColor.Value));
		}

		public override void Deactivate()
		{
			base.Deactivate();

			// Releasing the pool returns every colour button, so the next InitPickers on
			// activation takes them again.
			_colorPickerButtonsPool.ReleaseAllObjects();
			_currentCharacterLoader.gameObject.SetActive(false);
		}

		public ColorRadioButton GetColorPickerButton()
		{
			if (_colorPickerButtonsPool == null)
				_colorPickerButtonsPool = _diContainer.Instantiate<GenericPool<ColorRadioButton>>(new object[]
				{
					_colorPickerPrefab,
					transform,
					18
				});

			return _colorPickerButtonsPool.GetObjectFromPool();
		}

		public override CharacterLoader GetPersonPreview()
		{
			switch(PopupController.Sex)
			{
				case Sex.Male:	

					// Each sex's preview is instantiated once and reused on later calls.
					// _currentCharacterLoader remembers the one last returned so Deactivate can
					// hide it.
					if (_maleCharacterLoader == null)
					{
						_maleCharacterLoader = _diContainer.InstantiatePrefabForComponent<CharacterLoader>(_personLookFactory.GetCharacterCreationPrefab(Sex.Male));
					}

					_currentCharacterLoader = _maleCharacterLoader;
				break;

				case Sex.Female:

					if(_femaleCharacterLoader == null)
					{
						_femaleCharacterLoader = _diContainer.InstantiatePrefabForComponent<CharacterLoader>(_personLookFactory.GetCharacterCreationPrefab(Sex.Female));
					}

					_currentCharacterLoader = _femaleCharacterLoader;
				break;
			}

			return _currentCharacterLoader;
		}
	}
}
