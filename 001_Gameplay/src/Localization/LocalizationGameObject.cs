/*
 * Shows one object per language. Each refresh hides the object shown before, looks up the entry
 * whose code matches the language, and activates that entry's object, or the default object when
 * no entry matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Localization
{
	public class LocalizationGameObject : AbstractLocalizedObjects
	{
		[SerializeField]
		private GameObject _defaultObject = null;
		private GameObject _currentGameObject = null;

		[SerializeField]
		private List<GameObjectLocalizationData> _objectsData = new List<GameObjectLocalizationData>();
		private void Awake()
		{
			// Seeds the tracked object so the first Refresh hides the default before choosing one;
			// Awake runs before this component's first OnEnable.
			_currentGameObject = _defaultObject;
		}

		protected override void Refresh(string languageCode)
		{
			if (_currentGameObject != null)
				_currentGameObject.SetActive(false);

			GameObjectLocalizationData currentObjectData = _objectsData.FirstOrDefault(a => a.LanguageCode == languageCode);
			_currentGameObject = currentObjectData == null ? _defaultObject : currentObjectData.GameObject;
			if (_currentGameObject != null)
				_currentGameObject.SetActive(true);
		}


		[System.Serializable]
		private class GameObjectLocalizationData
		{
			[SerializeField]
			private string _languageCode = null;
			[SerializeField]
			private GameObject _gameObject = null;

			public string LanguageCode => _languageCode;
			public GameObject GameObject => _gameObject;
		}
	}
}
