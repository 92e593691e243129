// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in that answers unpaid. Initialization lists the
// configured products with prices from a plain table; every purchase fails; nothing is ever reported as paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore, AppleAppStore }
    public enum PurchaseProcessingResult { Complete, Pending }
    /// <summary>
    /// Each failure enum has only PurchasingUnavailable here; Unity IAP also has values such as
    /// UserCancelled for purchases and NoProductsAvailable for initialization.
    /// </summary>
    public enum PurchaseFailureReason { PurchasingUnavailable }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public decimal localizedPrice { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
        public string localizedDescription { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool hasReceipt => receipt != null;
        // Set by nothing here (a test may give a product the receipt of a purchase it reports).
        public string receipt { get; set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    /// <summary>
    /// This interface has no GetExtension&lt;T&gt; here, unlike Unity IAP, where it hands out the
    /// store-specific extensions.
    /// </summary>
    public interface IExtensionProvider { }

    public interface IAmazonConfiguration : IStoreConfiguration { void WriteSandboxJSON(HashSet<ProductDefinition> products); }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;

        // The store of the platform the game runs on.
        public AppStore appStore =>
            Application.platform == RuntimePlatform.Android ? AppStore.GooglePlay :
            Application.platform == RuntimePlatform.IPhonePlayer ? AppStore.AppleAppStore : AppStore.NotSpecified;
    }

    public class ConfigurationBuilder
    {
        readonly StoreConfiguration configuration = new StoreConfiguration();
        public HashSet<ProductDefinition> products { get; } = new HashSet<ProductDefinition>();

        /// <summary>
        /// Both module arguments are ignored here; in Unity IAP they decide which stores the
        /// builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveWhere(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration => (T)(IStoreConfiguration)configuration;

        class StoreConfiguration : IAmazonConfiguration, IGooglePlayConfiguration
        {
            internal string publicKey;
            public void SetPublicKey(string key) => publicKey = key;

            // The product list that Amazon's App Tester reads.
            public void WriteSandboxJSON(HashSet<ProductDefinition> products) =>
                File.WriteAllText(Path.Combine(Application.persistentDataPath, "amazon.sdktester.json"),
                    JsonConvert.SerializeObject(products.ToDictionary(p => p.id, p => new { itemType = p.type.ToString(), price = PriceTable.Price(p.type), title = p.id, description = "" })));
        }
    }

    // Prices by product type, in US dollars: consumable 0.99, non-consumable 2.99, subscription 4.99.
    static class PriceTable
    {
        internal static decimal Price(ProductType type) => type == ProductType.Consumable ? 0.99m : type == ProductType.NonConsumable ? 2.99m : 4.99m;

        internal static ProductMetadata Metadata(ProductDefinition d)
        {
            var price = Price(d.type);
            return new ProductMetadata
            {
                localizedPrice = price,
                localizedPriceString = "$" + price.ToString(System.Globalization.CultureInfo.InvariantCulture),
                isoCurrencyCode = "USD",
                localizedDescription = string.Empty,
            };
        }
    }

    public static class UnityPurchasing
    {
        // Answers on the next frame, as a store does, with every configured product on sale.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitializeFailed is never called here and prices come from PriceTable, whereas
            // Unity IAP can fail to reach the store and reads localized prices from it.
            var controller = new StoreController(listener, builder.products.Select(d => new Product(d, PriceTable.Metadata(d))).ToArray());
            StoreCallbacks.Post(() => listener.OnInitialized(controller, controller));
        }

        class StoreController : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            internal readonly List<Product> confirmed = new List<Product>();

            internal StoreController(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection(all); }
            public ProductCollection products { get; }

            // No purchase can go through: the listener hears a failure on the next frame.
            public void InitiatePurchase(string productId)
            {
                var product = products.all.FirstOrDefault(p => p.definition.id == productId)
                    ?? new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata());
                StoreCallbacks.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable));
            }

            /// <summary>
            /// The product is only added to confirmed here; in Unity IAP this call finishes the
            /// store's pending transaction for it.
            /// </summary>
            public void ConfirmPendingPurchase(Product product) => confirmed.Add(product);
        }
    }

    // Runs store answers in the next frame update, from a hidden object created on first use.
    internal sealed class StoreCallbacks : MonoBehaviour
    {
        static StoreCallbacks instance;
        readonly List<Action> pending = new List<Action>();

        internal static void Post(Action action)
        {
            if (instance == null)
            {
                var go = new GameObject("[UnityPurchasing]");
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<StoreCallbacks>();
            }
            instance.pending.Add(action);
        }

        void Update()
        {
            var now = pending.ToArray();
            pending.Clear();
            foreach (var action in now) action();
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
    public interface IStoreConfiguration { }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt { }
}
