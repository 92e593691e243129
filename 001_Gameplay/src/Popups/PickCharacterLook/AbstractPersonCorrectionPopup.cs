/*
 * Adds a paid confirmation step to the person editor. The sex and look present at show time are
 * cached, and finishing compares the current choice against them. An unchanged choice completes
 * for free. A changed one swaps to a confirmation page, where the user can pay Price from the
 * wallet or go back to editing.
 */
using Gameplay;
using Localization;
using System;
using TMPro;
using UnityEngine;
using UserData;
using Zenject;

namespace Popups.PickCharacterLook
{
	public abstract class AbstractPersonCorrectionPopup : AbstractPersonEditorPopup
	{
		[Inject] protected readonly ILocalizationController _LocalizationController;
		[Inject] private readonly UserWalletService _userWalletService;
		[Inject] private readonly GameplaySceneController _gameplaySceneController;

		[SerializeField] private TextMeshPro _priceLabel;
		[SerializeField] private GameObject _mainPages;
		[SerializeField] private GameObject _confirmationPage;

		private Sex _cachedSex;
		private PersonLook _cachedPersonLook;

		protected abstract int Price { get; }

		protected abstract string PriceLabelText { get; }

		protected override void OnShow(Action callback)
		{
			base.OnShow(callback);

			_cachedSex = Sex;
			_cachedPersonLook = PersonLook;

			_priceLabel.text = PriceLabelText;
		}

		public void CheckCompletition()
		{
			if (PersonLook == _cachedPersonLook && Sex == _cachedSex)
			{
				CompletePopup();
			}
			else
			{
				_mainPages.SetActive(false);
				_confirmationPage.SetActive(true);
			}
		}

		public void PurchaseCorrection()
		{
			// When funds are short, the not-enough-money popup opens and nothing is charged, so
			// the editor stays on the confirmation page.
			if(_userWalletService.Money < Price)
			{
				_popupManager.ShowPopup(PopupId.NotEnoughMoney);
				return;
			}

			_userWalletService.Money -= Price;
			CompletePopup();
			_gameplaySceneController.HideScreen();
		}

		public void CancelCorrection()
		{
			_mainPages.SetActive(true);
			_confirmationPage.SetActive(false);
		}
	}
}
