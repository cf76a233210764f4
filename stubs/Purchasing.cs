// Stand-in for Unity IAP (UnityEngine.Purchasing): only what IAPController and IAPProductData call.
// The store answers unpaid: restoring finds nothing; only a test's own UnityPurchasing.Purchase hands back a purchase.
using System;

namespace UnityEngine.Purchasing
{
    public enum ProductType { }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { }

    public enum PurchaseFailureReason { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController { }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }
        public string id { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        /// <summary>
        /// Ignores both arguments and registers nothing, unlike Unity IAP, which adds the product
        /// to the configuration.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type) => this;
    }

    public static class UnityPurchasing
    {
        private static IStoreListener _listener;

        /// <summary>
        /// Calls OnInitialized at once, inside this call and without reading the builder, whereas
        /// Unity IAP answers later, once the store has replied.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            _listener = listener;
            Store store = new Store();
            listener.OnInitialized(store, store);
        }

        /// <summary>
        /// Not Unity's: a test's own call, standing in for a purchase paid outside the game. The
        /// store hands it to the listener of the last Initialize.
        /// </summary>
        public static PurchaseProcessingResult Purchase(string productId) =>
            _listener.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(productId))));

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() => (T)(object)this;

            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("[store] restore purchases: nothing to restore");
                callback(true);
            }
        }
    }
}
