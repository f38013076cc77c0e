// Stand-in for Unity IAP (an app store's billing, not rebuilt here): it answers unpaid. A purchase
// fails and a restore brings nothing back, unless a test's own call to PayForTest has paid for
// that product.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable,
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        /// <summary>
        /// The product is not recorded, so any id can be bought; Unity IAP fails a purchase of a
        /// product it was not configured with.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type) => this;
    }

    public static class UnityPurchasing
    {
        static HashSet<string> paid = new HashSet<string>();

        /// <summary>
        /// For tests only: the store will take the payment for this product.
        /// </summary>
        public static void PayForTest(string productId) => paid.Add(productId);

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener };
            // Initialization succeeds at once, inside this call; Unity IAP initializes
            // asynchronously and can call OnInitializeFailed, which this stub never does.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;

            public void InitiatePurchase(string productId)
            {
                Product product = new Product { definition = new ProductDefinition { id = productId } };
                if (!paid.Contains(productId))
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            public void RestoreTransactions(Action<bool> callback)
            {
                foreach (string productId in paid)
                {
                    InitiatePurchase(productId);
                }
                callback(true);
            }
        }
    }
}
