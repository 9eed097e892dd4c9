// Stand-in for Unity IAP (UnityEngine.Purchasing), only what src/CUnityIAP.cs calls. The store here answers
// unpaid: every purchase fails as PaymentDeclined, unless a test sets UnityPurchasing.NextPurchasePaid, which
// pays the next purchase only. Initialization answers at once. A restore asks this store, which counts the request
// in UnityPurchasing.RestoreRequests and has nothing to give back.
using System;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        public Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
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

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly System.Collections.Generic.Dictionary<string, ProductDefinition> mProducts = new System.Collections.Generic.Dictionary<string, ProductDefinition>();

        /// <summary>
        /// Both module arguments are ignored in this stub, so no store platform is chosen and the
        /// builder only collects product ids, unlike Unity IAP, whose module supplies the store the
        /// products are sold through.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            mProducts[id] = new ProductDefinition(id, type);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Set by a test: the next purchase is paid (then this goes back to false).
        public static bool NextPurchasePaid;

        // How many times the game asked the store to restore purchases.
        public static int RestoreRequests;

        // Answers at once, with a store that sells the builder's products.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store tStore = new Store(listener, builder);
            listener.OnInitialized(tStore, tStore);
        }

        sealed class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions, IAppleExtensions
        {
            readonly IStoreListener mListener;
            readonly ConfigurationBuilder mBuilder;

            public Store(IStoreListener tListener, ConfigurationBuilder tBuilder)
            {
                mListener = tListener;
                mBuilder = tBuilder;
            }

            public void InitiatePurchase(string productId)
            {
                ProductDefinition tDefinition;
                if (productId == null || !mBuilder.mProducts.TryGetValue(productId, out tDefinition))
                {
                    mListener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                Product tProduct = new Product(tDefinition);
                if (NextPurchasePaid)
                {
                    NextPurchasePaid = false;
                    // The listener's result is dropped here, so a Pending answer is never given
                    // again; Unity IAP keeps a pending purchase and delivers it to ProcessPurchase
                    // again after the next initialization until it is confirmed.
                    mListener.ProcessPurchase(new PurchaseEventArgs(tProduct));
                }
                else
                {
                    mListener.OnPurchaseFailed(tProduct, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            // Nothing was ever paid here, so there is nothing to give back; the request itself succeeds.
            public void RestoreTransactions(Action<bool> callback)
            {
                RestoreRequests++;
                if (callback != null) callback(true);
            }
        }
    }
}
