// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises on a later frame with the
// products the builder names; no price is known, so localizedPriceString is empty. A purchase is
// answered unpaid (OnPurchaseFailed, PaymentDeclined) on a later frame, and not at all while the
// device is offline. Only a test's own call to PayPurchases makes purchases complete.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Imitates the Unity IAP types that a store script needs, with one member in each enum. The
    /// controller is also handed over as the extension provider, and s_Pays is a single static flag
    /// shared by every controller.
    /// </summary>
    public enum ProductType { NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get { return ""; } }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> m_Products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule first) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool s_Pays;

        /// <summary>For tests only: whether the store completes purchases from now on.</summary>
        public static void PayPurchases(bool pays) { s_Pays = pays; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController { m_Listener = listener, products = new ProductCollection { all = builder.m_Products.ToArray() } };
            Host.NextFrame(() => listener.OnInitialized(controller, controller));
        }

        private sealed class StoreController : IStoreController, IExtensionProvider
        {
            internal IStoreListener m_Listener;

            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(string productId)
            {
                var product = System.Array.Find(products.all, p => p.definition.id == productId);
                if (Application.internetReachability == NetworkReachability.NotReachable) return;
                Host.NextFrame(() =>
                {
                    if (s_Pays) m_Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    else m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                });
            }
        }
    }
}
