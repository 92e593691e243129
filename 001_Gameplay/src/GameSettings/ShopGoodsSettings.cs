/*
 * Immutable shop catalogue data read from JSON with Newtonsoft.Json. ShopGoodsSettings wraps a
 * list of ShopGood entries as a read-only collection. Each ShopGood carries its type, purchase
 * type, class, class level, level, price and an InAppProduct. All values arrive through
 * constructors or JsonProperty private setters, and none are checked.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InAppPurchasing;
using Newtonsoft.Json;

namespace GameSettings
{
	public class ShopGood
	{
		/// <summary>
		/// Every argument is stored unchanged. inAppProduct may be null, since nothing here tests
		/// it.
		/// </summary>
		public ShopGood(ShopGoodsType goodsType, ShopGoodsPurchaseType shopGoodsPurchaseType, int goodClass, int goodClassLevel, string id, int level, InAppProduct inAppProduct, int price)
		{
			GoodsType = goodsType;
			ShopGoodsPurchaseType = shopGoodsPurchaseType;
			GoodClass = goodClass;
			GoodClassLevel = goodClassLevel;
			Id = id;
			Level = level;
			InAppProduct = inAppProduct;
			Price = price;
		}

		[JsonProperty]
		public ShopGoodsType GoodsType { get; private set; }
		[JsonProperty]
		public ShopGoodsPurchaseType ShopGoodsPurchaseType { get; private set; }

		[JsonProperty]
		public int GoodClass { get; private set; }
		[JsonProperty]
		public int GoodClassLevel { get; private set; }
		[JsonProperty]
		public string Id { get; private set; }
		[JsonProperty]
		public int Level { get; private set; }
		[JsonProperty]
		public InAppProduct InAppProduct { get; private set; }
		[JsonProperty]
		public int Price { get; private set; }
	}

	public class ShopGoodsSettings
	{
		public ShopGoodsSettings(List<ShopGood> goods)
		{
			// The list is wrapped, not copied, so later changes to it show through. A null list
			// throws.
			Goods = new ReadOnlyCollection<ShopGood>(goods);
		}

		[JsonProperty]
		public ReadOnlyCollection<ShopGood> Goods { get; private set; }
	}
}
