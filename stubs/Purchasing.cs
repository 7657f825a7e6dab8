/*
 * Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initializes at once with the
 * products the game defines and declines every purchase, as unpaid, so the game's failure handler
 * runs. Only a test may make it pay, by setting Store.Pays from code in tests/.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        /// <summary>
        /// This stub ignores the modules, unlike Unity IAP, which builds its store from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = string.Empty;
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// This is always true here, unlike Unity IAP, where the store decides whether a product
        /// can be bought.
        /// </summary>
        public bool availableToPurchase => true;
        public bool hasReceipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal List<Product> list;
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            // The listener gets OnInitialized at once, inside this call, and never gets
            // OnInitializeFailed; Unity IAP answers later and may report a failure.
            listener.OnInitialized(store, store);
        }
    }

    public class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>The store's answer to a purchase: unpaid. Only a test may replace it.</summary>
        public static Func<Product, bool> Pays = product => false;

        readonly IStoreListener listener;

        internal Store(IStoreListener listener, List<Product> list)
        {
            this.listener = listener;
            products = new ProductCollection { list = list };
        }

        public ProductCollection products { get; }
        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        public void InitiatePurchase(Product product)
        {
            Console.WriteLine("[store: buying " + product.definition.id + "]");
            if (!Pays(product))
            {
                Console.WriteLine("[store: declined, unpaid]");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.hasReceipt = product.definition.type == ProductType.NonConsumable;
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (Product product in products.list.Where(p => p.hasReceipt))
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            // This reports success at once, inside this call; Unity IAP answers later, after
            // asking the store.
            callback(true);
        }
    }
}
