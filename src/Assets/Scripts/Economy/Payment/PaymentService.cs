/*
 * Carries an in-app purchase from store setup to store confirmation. Initialize subscribes to the
 * purchasing wrapper's callbacks and to the validation signals, builds the store configuration and
 * starts the store. On success it keeps the controller and attaches store products to the matching
 * hard-currency products. InitiatePurchase records the one purchase in progress and asks the store
 * to buy it. The store's success callback hands a ProductPayment to the validator. That
 * validator's success or failure signal confirms the pending store purchase, clears the
 * in-progress purchase and dispatches the matching purchase signal.
 */
using Alsanor.Services.InAppPurchase;
using Alsanor.Services.InAppPurchase.Configuration;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.View;
using System.Linq;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.Purchase;
using Alsanor.RoadToGlory.Tracking;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public class PaymentService : IPaymentService
    {
        /// <summary>
        /// Set only when store initialization succeeds. Products, InitiatePurchase and
        /// FinishOnGoingPayment all read it, so they need the store to have initialized first.
        /// </summary>
        private IStoreController _storeController;

        /// <summary>
        /// Kept from Initialize until the store reports success, then emptied by
        /// FillHardCurrencyProducts.
        /// </summary>
        private List<HardCurrencyProduct> _tempHardCurrencyProducts;

        /// <summary>
        /// The single purchase in progress, or null when there is none. InitiatePurchase sets it,
        /// or the success callback rebuilds it from the product id.
        /// </summary>
        private ShopPurchase _currentShopPurchase = null;
        private bool _isInitialized;


        [Inject]
        public IProductModel ProductModel { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }
        
        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public IApplicationLifecycle ApplicationLifecycle { get; set; }

        [Inject]
        public IBaconEnvironment BaconEnvironment { get; set; }

        [Inject]
        public IAlsanorPurchasingWrapper AlsanorPurchasingWrapper { get; set; }

        [Inject]
        public IPaymentValidator PaymentValidator { get; set; }

        [Inject]
        public IBaconLogger BaconLogger { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IShopPurchaseFactory ShopPurchaseFactory { get; set; }

        [Inject]
        public PaymentValidationSuccess PaymentValidationSuccess { get; set; }

        [Inject]
        public PaymentValidationFailed PaymentValidationFailed { get; set; }

        [Inject]
        public PurchaseSuccessSignal PurchaseSuccessSignal { get; set; }

        [Inject]
        public PurchaseFailedSignal PurchaseFailedSignal { get; set; }


        public List<Product> Products
        {
            get { return _storeController.Products; }
        }

        /// <summary>
        /// True while a purchase waits on the store or the validator holds a payment.
        /// InitiatePurchase ignores new requests during that time, so only one purchase runs at
        /// once.
        /// </summary>
        public bool HasOnGoingPurchase
        {
            get { return _currentShopPurchase != null || PaymentValidator.IsValidating; }
        }

        public void Initialize(List<HardCurrencyProduct> tempHardCurrencyProducts)
        {
            // The flag is set before the store reports back, so a second call never subscribes the
            // callbacks and listeners twice. It also means a failed store initialization is not
            // retried through this method.
            if (_isInitialized)
            {
                return;
            }
            _isInitialized = true;
            AlsanorPurchasingWrapper.OnInitializeSucces += OnStoreInitializeSuccesCallback;
            AlsanorPurchasingWrapper.OnInitializeFail += OnStoreInitializeFailedCallback;
            AlsanorPurchasingWrapper.OnPurchaseSuccess += OnStorePurchaseSuccessCallback;
            AlsanorPurchasingWrapper.OnPurchaseFail += OnStorePurchaseFailedCallback;

            PaymentValidationSuccess.AddListener(OnValidationSuccess);
            PaymentValidationFailed.AddListener(OnValidationFailed);

            _tempHardCurrencyProducts = tempHardCurrencyProducts;
            var cb = CreateConfig(tempHardCurrencyProducts);
            AlsanorPurchasingWrapper.Initialize(cb);
        }

        public void InitiatePurchase(ShopPurchase shopPurchase)
        {
            if (HasOnGoingPurchase)
            {
                return;
            }
            // The tap is tracked before the in-progress check can change anything further and
            // before the store is asked to buy.
            TrackingService.TrackPayment(PaymentAction.tap_buy, shopPurchase.ProductId, string.Empty);
            _currentShopPurchase = shopPurchase;
            ApplicationLifecycle.NotifyActivitySwitch(null);
            _storeController.InitiatePurchase(shopPurchase.ProductId);
        }

        /// <summary>
        /// Both validation outcomes first confirm the store purchase and clear the in-progress
        /// purchase. The signal is dispatched after that, so listeners already see
        /// HasOnGoingPurchase as false unless the validator holds another payment.
        /// </summary>
        private void OnValidationSuccess(ProductPayment productPayment)
        {
            FinishOnGoingPayment(productPayment.SDKProduct);
            PurchaseSuccessSignal.Dispatch(productPayment.ShopPurchase);
        }

        private void OnValidationFailed(ProductPayment productPayment)
        {
            FinishOnGoingPayment(productPayment.SDKProduct);
            PurchaseFailedSignal.Dispatch(productPayment.ShopPurchase);
        }

        private void FinishOnGoingPayment(Product product)
        {
            _currentShopPurchase = null;
            // The wrapper's ProcessPurchase always returns Pending, so a store purchase stays open
            // until this confirmation.
            _storeController.ConfirmPendingPurchase(product);
        }

        private ConfigurationBuilder CreateConfig(List<HardCurrencyProduct> hardCurrencyProducts)
        {
            // Every hard-currency product id is registered with the store as a consumable.
            var consumableProductIds = hardCurrencyProducts.Select(x => x.Id);
            var configurationBuilder = new ConfigurationBuilder().AddConsumableProducts(consumableProductIds);

            // Exactly one platform configuration is chosen. The editor gets the stub store with
            // MockProducts, Android gets the environment's public key, and iOS gets the Apple
            // configuration with nothing set. Any other platform gets only the product list.
            if (BaconEnvironment.IsEditor())
            {
                configurationBuilder.Configure<IStubStoreConfiguration>().SetProducts(PaymentConstants.MockProducts);
            }
            else if (BaconEnvironment.IsAndroid())
            {
                configurationBuilder.Configure<IGooglePlayConfiguration>().SetPublicKey(PaymentConstants.GetPublicKey());
            }
            else if (BaconEnvironment.IsIOS())
            {
                configurationBuilder.Configure<IAppleStoreConfiguration>();
            }
            return configurationBuilder;
        }

        private void OnStorePurchaseSuccessCallback(PurchaseEventArgs purchaseArgs)
        {
            // While the validator still holds a payment, a second store success is logged and
            // dropped without confirmation, so it stays pending with the store.
            if(PaymentValidator.IsValidating)
            {
                BaconLogger.Log("Already trying to validate purchase, rejected purchase: " + purchaseArgs.purchasedProduct.productId);
                return;
            }
            // A store purchase can be reported without one started here. In that case a
            // ShopPurchase is rebuilt from the product id, without insufficient-funds or
            // source-view data.
            if(_currentShopPurchase == null)
            {
                BaconLogger.Log("OnPurchaseSuccessCallback but no current active purchase");
                _currentShopPurchase = ShopPurchaseFactory.Create(purchaseArgs.purchasedProduct.productId);
                if(_currentShopPurchase == null)
                {
                    BaconLogger.LogError("Can't validate " + purchaseArgs.transaction.transactionId + " , product doesn't exist");
                    return;
                }
            }
            var productPayment = new ProductPayment()
            {
                SDKProduct = purchaseArgs.purchasedProduct,
                Transaction = purchaseArgs.transaction,
                ShopPurchase = _currentShopPurchase
            };
            TrackingService.TrackPayment(PaymentAction.confirm_payment, productPayment, string.Empty);
            // In the editor the validator fails the payment at once, which still confirms the
            // store purchase through OnValidationFailed.
            PaymentValidator.AddPurchaseToValidate(productPayment);
        }

        private void OnStorePurchaseFailedCallback(PurchaseFailedEventArgs purchaseFailedArgs)
        {
            // The purchase is cleared first, so a failed or cancelled purchase never blocks the
            // next one.
            _currentShopPurchase = null;
            // Only a non-cancel failure shows the localized failure modal and is tracked as an
            // error with its reason. A user cancel is tracked on its own.
            if (purchaseFailedArgs.reason != PurchaseFailureReason.UserCancelled)
            {
                string messageText = LocalizationService.GetText("purchase_failed") + ": \n" + purchaseFailedArgs.message;
                ViewManager.OpenView(ViewType.modal_failure,messageText);
                TrackingService.TrackPayment(PaymentAction.error_payment, purchaseFailedArgs.purchasedProduct.productId, purchaseFailedArgs.reason.ToString());
            }
            else
            {
                TrackingService.TrackPayment(PaymentAction.cancel_payment, purchaseFailedArgs.purchasedProduct.productId, string.Empty);
            }
            BaconLogger.Log(purchaseFailedArgs.message + " " + purchaseFailedArgs.reason);
        }

        private void OnStoreInitializeSuccesCallback(IStoreController storeController)
        {
            // The controller must be stored before FillHardCurrencyProducts, which reads Products
            // through it.
            _storeController = storeController;
            FillHardCurrencyProducts();
        }

        private void OnStoreInitializeFailedCallback(InitializationFailureReason failureReason)
        {
            BaconLogger.LogWarning("OnInitializeFailedCallback " + failureReason);
        }

        /// <summary>
        /// Hard-currency products with no store product of the same id are skipped, so they never
        /// reach the product model. The temporary list is cleared either way.
        /// </summary>
        private void FillHardCurrencyProducts()
        {
            var products = new List<IProduct>();
            foreach (HardCurrencyProduct product in _tempHardCurrencyProducts)
            {
                var storeProduct = Products.Find(x => x.productId.Equals(product.Id));
                if (storeProduct == null)
                {
                    continue;
                }
                product.InAppPurchaseProduct = storeProduct;
                products.Add(product);
            }

            _tempHardCurrencyProducts.Clear();
            ProductModel.AddProducts(products.ToArray());
        }
    }
}
