/*
 * Base for components that redraw on language change: OnEnable subscribes Refresh to the
 * controller's event and runs it once with the current code, and OnDisable unsubscribes.
 */
using UnityEngine;
using Zenject;

namespace Localization
{
	public abstract class AbstractLocalizedObjects : MonoBehaviour
	{
		[Inject]
		protected readonly ILocalizationController localizationController;

		private void OnEnable()
		{
			localizationController.OnLocalizationChange += Refresh;
			Refresh(localizationController.CurrentLanguageCode);
		}

		private void OnDisable()
		{
			localizationController.OnLocalizationChange -= Refresh;
		}

		protected abstract void Refresh(string languageCode);
	}
}
