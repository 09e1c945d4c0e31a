// Stand-in for Unity IAP billing (UnityEngine.Purchasing): not a store; it lists the configured products with a test price, answers every purchase unpaid (OnPurchaseFailed) and restores nothing. Only a test may approve purchases (StoreStandIn.TestApprovesPurchases).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static class StoreStandIn
    {
        static bool testApprovesPurchases;

        static StoreStandIn()
        {
            EngineHost.Resetting += () => testApprovesPurchases = false;
        }

        // Set only by a test's own call; nothing in the game or the host sets it.
        public static bool TestApprovesPurchases
        {
            get { return testApprovesPurchases; }
            set { testApprovesPurchases = value; }
        }

        public const string TestPrice = "0.99 €";
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        internal Product(string id)
        {
            definition = new ProductDefinition { id = id };
            // Each product gets its id as title and the fixed test price, where a real store gives
            // localized store metadata.
            metadata = new ProductMetadata { localizedTitle = id, localizedPriceString = StoreStandIn.TestPrice };
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }

        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is ignored in this stub.
        /// </summary>
        public void AddProduct(string id, ProductType type)
        {
            if (!ids.Contains(id)) ids.Add(id);
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called before Initialize returns, and OnInitializeFailed is never
            // called, while Unity IAP initialises asynchronously and can fail.
            var store = new Store(listener, builder.ids.Select(id => new Product(id)).ToArray());
            foreach (var p in store.products.all)
            {
                Debug.Log("Purchasing: product " + p.definition.id + " for " + p.metadata.localizedPriceString);
            }
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, Product[] all)
            {
                this.listener = listener;
                products = new ProductCollection { all = all };
            }

            public ProductCollection products { get; }

            // The store answers on the next frame, as a real store answers later.
            public void InitiatePurchase(string productId)
            {
                Action answer = null;
                answer = () => { EngineHost.AfterUpdate -= answer; Answer(productId); };
                EngineHost.AfterUpdate += answer;
            }

            void Answer(string productId)
            {
                var product = products.all.FirstOrDefault(p => p.definition.id == productId);
                if (product == null)
                {
                    Debug.Log("Purchasing: " + productId + " is not a configured product");
                    listener.OnPurchaseFailed(new Product(productId), PurchaseFailureReason.ProductUnavailable);
                }
                else if (StoreStandIn.TestApprovesPurchases)
                {
                    Debug.Log("Purchasing: " + productId + " approved by the test");
                    // The listener's result is ignored here, while in Unity IAP a Pending result
                    // keeps the purchase open until it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Debug.Log("Purchasing: " + productId + " not paid (stand-in store)");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>()
            {
                return (T)(object)this;
            }

            /// <summary>
            /// This answers success synchronously without restoring anything, while an Apple
            /// restore in Unity IAP first replays each restored purchase through ProcessPurchase.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("Purchasing: RestoreTransactions (nothing to restore)");
                callback(true);
            }
        }
    }
}
