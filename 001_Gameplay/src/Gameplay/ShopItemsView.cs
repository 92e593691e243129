/*
 * Debug-style view that prints the wallet's clothes, transport and house levels. It refreshes when
 * enabled and after every purchase while it stays enabled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UserData;
using Zenject;

namespace Gameplay
{
	public class ShopItemsView : MonoBehaviour
	{
		[Inject] private readonly UserWalletService _userWalletService;

		[SerializeField] private TextMeshPro _clothesLabel;
		[SerializeField] private TextMeshPro _transportLabel;
		[SerializeField] private TextMeshPro _houseLabel;

		private void OnEnable ()
		{
			_userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
			// Refreshing on enable catches purchases made while the view was disabled and
			// unsubscribed.
			Refresh();
		}
		
		private void OnDisable ()
		{
			_userWalletService.OnGoodsPurchased -= GoodsPurchasedHandler;
		}
		
		private void GoodsPurchasedHandler (ShopGoodsType goodsType, string id)
		{
			// The goods type and id are ignored, and all three labels are redrawn.
			Refresh();
		}
		
		private void Refresh ()
		{
			_clothesLabel.text = string.Format ("Clothes level = {0}", _userWalletService.Clothes);
			_transportLabel.text = string.Format ("Transport level = {0}", _userWalletService.Transport);
			_houseLabel.text = string.Format ("House level = {0}", _userWalletService.House);
		}
	}
}
