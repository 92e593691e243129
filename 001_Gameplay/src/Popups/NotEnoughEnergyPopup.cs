/*
 * Sets the title of a purchase-or-ads popup to one of two localized texts, chosen by an injected
 * flag that says whether the popup was opened from the store.
 */
using InAppPurchasing;
using Localization;
using TMPro;
using Zenject;
using UnityEngine;

namespace Popups
{
	public class NotEnoughEnergyPopup : PurchaseOrAdsPopup
	{
		private const string StoreTitle = "Popup.LackOfEnergy.Title.Store";
		private const string NotEnoughEnergyTitle = "Popup.LackOfEnergy.Title";

		[Inject] private readonly ILocalizationController _localizationController;

		[SerializeField] private TextMeshPro _titleLabel;
		
		[Inject]
		private void InjectionParams(bool isStore)
		{
			_titleLabel.text = _localizationController.GetText(isStore ? StoreTitle : NotEnoughEnergyTitle);
		}
	}
}
