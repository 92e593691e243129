/*
 * Calls Sucessess only for purchases of the three money packs; any other product is ignored.
 */
using InAppPurchasing;
using UnityEngine;

namespace Popups
{
	public class NotEnoughMoneyPopup : AbstractNotEnoughCurrencyPopup
	{
		protected override void PurchaseSuccessesHandler(InAppProduct product)
		{
			if (product == InAppProduct.money_pack1 ||
			    product == InAppProduct.money_pack2 ||
			    product == InAppProduct.money_pack3)
			{
				Sucessess();
			}
		}
	}
}
