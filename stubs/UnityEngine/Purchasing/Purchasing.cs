// Stand-in for the engine's UnityEngine.Purchasing store module (no store: purchases answer unpaid, restores answer nothing bought, both on the next frame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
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

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; private set; }
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string title, string priceString)
        {
            localizedTitle = title;
            localizedPriceString = priceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.id, string.Empty);
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> m_products;

        public ProductCollection(List<Product> products)
        {
            m_products = products;
        }

        public Product WithID(string id)
        {
            return m_products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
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
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener, new ProductCollection(builder.products));
            // This stub always succeeds at once, inside Initialize, and never calls
            // OnInitializeFailed; the real module answers later, after the store replies.
            listener.OnInitialized(controller, controller);
        }
    }

    public class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>
        /// Each purchase is paid only if this flag was set before InitiatePurchase, and the call
        /// clears it again.
        /// </summary>
        public static bool PayNextPurchase;

        readonly IStoreListener m_listener;

        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener listener, ProductCollection products)
        {
            m_listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            bool paid = PayNextPurchase;
            PayNextPurchase = false;
            AnswerNextFrame(() =>
            {
                if (paid)
                {
                    // The returned result is dropped, so a Pending answer is never delivered again
                    // as the real store would do.
                    m_listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }

        // A store answers later, never inside the call: the answer runs as a coroutine on the next frame.
        static void AnswerNextFrame(Action answer)
        {
            Engine.s_coroutines.Add(new Coroutine { m_routine = Answer(answer), m_frame = Engine.s_frame + 1 });
        }

        static IEnumerator Answer(Action answer)
        {
            answer();
            yield break;
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // The flag tells whether the restore succeeded, so false reads as a failed restore
            // rather than an empty one.
            AnswerNextFrame(() => callback(false));
        }
    }
}
