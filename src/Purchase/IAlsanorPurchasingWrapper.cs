/*
 * Wraps in-app purchase setup. Initialize takes a ConfigurationBuilder, and results arrive through
 * settable callbacks for initialization success or failure and for purchase success or failure.
 */
using System;
using Alsanor.Services.InAppPurchase;
using Alsanor.Services.InAppPurchase.Configuration;

namespace Alsanor.RoadToGlory.Purchase {
    public interface IAlsanorPurchasingWrapper {
        Action<IStoreController> OnInitializeSucces { get; set; }
        Action<InitializationFailureReason> OnInitializeFail { get; set; }

        System.Action<PurchaseEventArgs> OnPurchaseSuccess { get; set; }
        System.Action<PurchaseFailedEventArgs> OnPurchaseFail { get; set; }

        void Initialize(Alsanor.Services.InAppPurchase.Configuration.ConfigurationBuilder cb);
    }
}
