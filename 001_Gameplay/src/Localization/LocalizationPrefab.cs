/*
 * Spawns a language-specific prefab as a child. Each refresh destroys the previous instance and
 * asks the controller for the prefab under _key. It instantiates the prefab through the Zenject
 * container so the prefab's injections resolve, then resets its local position and scale.
 */
using UnityEngine;
using Zenject;

namespace Localization
{
	public class LocalizationPrefab : AbstractLocalizedObjects
	{
		[Inject]
		private readonly DiContainer _diContainer = null;

		[SerializeField]
		private string _key = null;

		private GameObject _currentGameObject = null;

		protected override void Refresh(string languageCode)
		{
			if (_currentGameObject != null)
				Destroy(_currentGameObject);

			_currentGameObject = _diContainer.InstantiatePrefab(localizationController.GetGameObject(_key));
			if (_currentGameObject == null)
				return;

			_currentGameObject.transform.SetParent(transform);
			_currentGameObject.transform.localPosition = Vector3.zero;
			_currentGameObject.transform.localScale = Vector3.one;
		}
	}
}
