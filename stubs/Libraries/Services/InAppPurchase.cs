// Stand-in for the in-app purchasing plug-in (Alsanor.Services.InAppPurchase): a store that knows the asked-for products and answers unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Alsanor.Services.InAppPurchase.Configuration;
using UnityEngine.Headless;

namespace Alsanor.Services.InAppPurchase
{
    public enum StoreId
    {
        UnknownStore,
        AppleStore,
        GooglePlayStore,
        StubStore
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public class Product
    {
        public string productId;
        public string priceText;
        public decimal priceAmount;
        public string currencyCode;
    }

    public class Transaction
    {
        public string transactionId;
        public StoreId storeId;
        public string receiptInBase64;
        public string signature;
        public Dictionary<string, string> trackingData = new Dictionary<string, string>();
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        public Transaction transaction;
    }

    public class PurchaseFailedEventArgs
    {
        public Product purchasedProduct;
        public PurchaseFailureReason reason;
        public string message;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void OnInitializedFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(PurchaseFailedEventArgs e);
    }

    public interface IStoreController
    {
        List<Product> Products { get; }
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public static class AlsanorPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StubStore(listener, builder);
            HeadlessPlayer.Post(() =>
            {
                if (store.Products.Count == 0)
                {
                    listener.OnInitializedFailed(InitializationFailureReason.NoProductsAvailable);
                }
                else
                {
                    listener.OnInitialized(store);
                }
            });
        }
    }

    public class StubStore : IStoreController
    {
        const string DefaultPriceText = "$0.99";

        // Set by tests only: the next purchase is paid instead of declined.
        public static bool PayNextPurchase;
        public static PurchaseFailureReason FailureReason = PurchaseFailureReason.PaymentDeclined;
        public static readonly List<PurchaseEventArgs> PendingPurchases = new List<PurchaseEventArgs>();

        readonly IStoreListener _listener;

        public StubStore(IStoreListener listener, ConfigurationBuilder builder)
        {
            _listener = listener;
            Products = builder.ProductIds.Select(id => CreateProduct(id, builder.StubProducts)).ToList();
        }

        public List<Product> Products { get; private set; }

        static Product CreateProduct(string id, List<Product> priced)
        {
            var known = priced == null ? null : priced.FirstOrDefault(p => p.productId == id);
            var text = known != null && !string.IsNullOrEmpty(known.priceText) ? known.priceText : DefaultPriceText;
            var digits = new string(text.Where(c => char.IsDigit(c) || c == '.').ToArray());
            var symbol = text.FirstOrDefault(c => !char.IsDigit(c) && c != '.' && !char.IsWhiteSpace(c));
            return new Product
            {
                productId = id,
                priceText = text,
                priceAmount = decimal.Parse(digits, CultureInfo.InvariantCulture),
                currencyCode = symbol == '€' ? "EUR" : symbol == '£' ? "GBP" : symbol == '₱' ? "PHP" : "USD"
            };
        }

        public void InitiatePurchase(string productId)
        {
            var product = Products.FirstOrDefault(p => p.productId == productId);
            var paid = PayNextPurchase && product != null;
            PayNextPurchase = false;
            HeadlessPlayer.Post(() =>
            {
                if (!paid)
                {
                    _listener.OnPurchaseFailed(new PurchaseFailedEventArgs
                    {
                        purchasedProduct = product ?? new Product { productId = productId },
                        reason = product == null ? PurchaseFailureReason.ProductUnavailable : FailureReason,
                        message = product == null ? "Unknown product " + productId : "The purchase was not paid"
                    });
                    return;
                }
                var id = Guid.NewGuid().ToString("N");
                var args = new PurchaseEventArgs
                {
                    purchasedProduct = product,
                    transaction = new Transaction
                    {
                        transactionId = id,
                        storeId = StoreId.StubStore,
                        receiptInBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"productId\":\"" + productId + "\",\"transactionId\":\"" + id + "\"}")),
                        signature = string.Empty
                    }
                };
                if (_listener.ProcessPurchase(args) == PurchaseProcessingResult.Pending)
                {
                    PendingPurchases.Add(args);
                }
            });
        }

        public void ConfirmPendingPurchase(Product product)
        {
            PendingPurchases.RemoveAll(p => p.purchasedProduct == product);
        }
    }
}

namespace Alsanor.Services.InAppPurchase.Configuration
{
    public interface IStoreConfiguration
    {
    }

    public interface IStubStoreConfiguration : IStoreConfiguration
    {
        void SetProducts(List<Product> products);
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IAppleStoreConfiguration : IStoreConfiguration
    {
    }

    public class ConfigurationBuilder : IStubStoreConfiguration, IGooglePlayConfiguration, IAppleStoreConfiguration
    {
        public readonly List<string> ProductIds = new List<string>();
        public List<Product> StubProducts { get; private set; }
        public string PublicKey { get; private set; }

        public ConfigurationBuilder AddConsumableProducts(IEnumerable<string> productIds)
        {
            ProductIds.AddRange(productIds);
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(IStoreConfiguration)this;
        }

        public void SetProducts(List<Product> products)
        {
            StubProducts = products;
        }

        public void SetPublicKey(string key)
        {
            PublicKey = key;
        }
    }
}
