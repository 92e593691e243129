/*
 * Button that selects one language and shows whether that language is current. On enable it
 * subscribes to language changes and syncs at once. Each change recolors the state sprite and
 * toggles the active and inactive object lists, and a press asks the controller to switch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Localization
{
	public class LocalizationChangerButton : AbstractButton
	{
		[Inject]
		private readonly ILocalizationController _localizationController = null;

		/// <summary>
		/// FormerlySerializedAs keeps values that were saved under the old field name when scenes
		/// and prefabs load.
		/// </summary>
		[SerializeField, FormerlySerializedAs("localizationCode")]
		protected string _localizationCode = null;

		[SerializeField]
		protected UniversalSprite _stateSprite = null;
		[SerializeField]
		protected List<GameObject> _activeStateObjects = null;
		[SerializeField]
		protected List<GameObject> _inativeStateObjects = null;
		[SerializeField, FormerlySerializedAs("activeColor")]
		private Color32 _activeColor = new Color32(143, 202, 0, 255);
		[SerializeField, FormerlySerializedAs("inactiveColor")]
		private Color32 _inactiveColor = new Color32(195, 201, 188, 255);

		protected override void OnEnable()
		{
			base.OnEnable();
			_localizationController.OnLocalizationChange += OnLocalizationChanged;
			OnLocalizationChanged(_localizationController.CurrentLanguageCode);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			_localizationController.OnLocalizationChange -= OnLocalizationChanged;
		}

		protected virtual void OnLocalizationChanged(string languageCode)
		{
			// This is an exact, case-sensitive string comparison, so the button's code must be
			// spelled exactly like the controller's code.
			bool isActive = languageCode == _localizationCode;
			if (_stateSprite != null)
				_stateSprite.Color = isActive ? _activeColor : _inactiveColor;

			_activeStateObjects.ForEach(a => a.SetActive(isActive));
			_inativeStateObjects.ForEach(a => a.SetActive(!isActive));
		}

		protected override void ButtonAction()
		{
			// Pressing the language that is already selected requests no change.
			if (_localizationCode == _localizationController.CurrentLanguageCode)
				return;

			_localizationController.LocalizationChange(_localizationCode);
		}
	}
}
