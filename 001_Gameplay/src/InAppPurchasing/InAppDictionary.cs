/*
 * Builds product data for every InAppProduct value on first access and keys it by the enum value;
 * each store id is formed from the app identifier. Money packs get consumable data whose grant
 * adds money through UserWalletService. Subscription gets subscription data that is injected by
 * the container, and every other product gets non-consumable data that grants the shop goods
 * matching it. Lookups go by product or by store id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameSettings;
using UserData;
using Zenject;

namespace InAppPurchasing
{
    /// <summary>
    /// Product data for every in-app product and the grant each purchase makes: money packs add
    /// money, premium products own the shop goods sold for them, a subscription only records its
    /// period (AbstractStore does that).
    /// </summary>
    public class InAppDictionary
    {
        /// <summary>
        /// Money added per pack; products listed here get consumable data, and no others do.
        /// </summary>
        private static readonly Dictionary<InAppProduct, int> MoneyPacks = new Dictionary<InAppProduct, int>
        {
            { InAppProduct.money_pack1, 10000 },
            { InAppProduct.money_pack2, 50000 },
            { InAppProduct.money_pack3, 150000 },
        };

        [Inject] private readonly DiContainer _diContainer;
        [Inject] private readonly Settings _settings;

        private Dictionary<InAppProduct, AbstractProductData> _products;

        private Dictionary<InAppProduct, AbstractProductData> Products =>
            _products ?? (_products = Enum.GetValues(typeof(InAppProduct)).Cast<InAppProduct>().ToDictionary(a => a, CreateProductData));

        public AbstractProductData GetObject(InAppProduct product) => Products[product];

        /// <summary>
        /// Gives null when the stored data is not a T.
        /// </summary>
        public T GetObject<T>(InAppProduct product) where T : AbstractProductData => Products[product] as T;

        public AbstractProductData GetProductDataByInAppId(string inAppId) =>
            Products.Values.FirstOrDefault(a => a.InAppId == inAppId);

        public List<AbstractProductData> GetProductDataList() => Products.Values.ToList();

        public bool IsAnySubscriptionActive() =>
            Products.Values.OfType<SubscriptionProductData>().Any(a => a.IsSubscriptionActive);

        private AbstractProductData CreateProductData(InAppProduct product)
        {
            // e.g. app identifier "app.id" with PremiumHouse1 gives "app.id.premiumhouse1".
            var inAppId = $"{UnityEngine.Application.identifier}.{product.ToString().ToLowerInvariant()}";

            if (MoneyPacks.ContainsKey(product))
                return new ConcumableProductData(product, inAppId, () => _diContainer.Resolve<UserWalletService>().Money += MoneyPacks[product]);

            if (product == InAppProduct.Subscription)
            {
                var subscription = new SubscriptionProductData(product, inAppId, null, 1);
                // Created with new, so the container injects its dependencies here.
                _diContainer.Inject(subscription);
                return subscription;
            }

            return new NonConcumableProductData(product, inAppId, () => GrantGoods(product));
        }

        private void GrantGoods(InAppProduct product)
        {
            var wallet = _diContainer.Resolve<UserWalletService>();

            // Grants every good sold as an in-app purchase for this product, so one product can
            // unlock several goods; when nothing matches, nothing is granted.
            foreach (var good in _settings.ShopGoodsSettings.Goods.Where(a => a.ShopGoodsPurchaseType == ShopGoodsPurchaseType.inapp && a.InAppProduct == product))
                wallet.PurchasingGoods(good.GoodsType, good.Id);
        }
    }
}
