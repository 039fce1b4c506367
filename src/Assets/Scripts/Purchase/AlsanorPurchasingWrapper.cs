/*
 * Adapts the store listener interface to four settable callbacks. Initialize hands this listener
 * and the configuration to the purchasing service. That service then reports initialization and
 * purchase results through the listener methods, and each result is forwarded to its callback when
 * one is set. Native messages go to the Unity log, and deferred purchases are ignored.
 */
using Alsanor.Services.InAppPurchase;
using System;
using UnityEngine;
using Alsanor.Services.InAppPurchase.Configuration;

namespace Alsanor.RoadToGlory.Purchase
{
    public class AlsanorPurchasingWrapper : IStoreListener, IAlsanorPurchasingWrapper
    {
        public Action<IStoreController> OnInitializeSucces { get; set; }
        public Action<InitializationFailureReason> OnInitializeFail { get; set; }
        public Action<PurchaseEventArgs> OnPurchaseSuccess { get; set; }
        public Action<PurchaseFailedEventArgs> OnPurchaseFail { get; set; }

        public void Initialize(ConfigurationBuilder cb)
        {
            AlsanorPurchasing.Initialize(this, cb);
        }

        public void OnInitialized(IStoreController controller)
        {
            if (OnInitializeSucces != null)
            {
                OnInitializeSucces.Invoke(controller);
            }
        }

        public void OnInitializedFailed(InitializationFailureReason error)
        {
            if (OnInitializeFail != null)
            {
                OnInitializeFail.Invoke(error);
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            if (OnPurchaseSuccess != null)
            {
                OnPurchaseSuccess.Invoke(e);
            }
            // Pending is returned for every purchase, even when no callback is set. The store
            // therefore keeps each purchase open until the controller confirms it, which
            // PaymentService does only after validation.
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(PurchaseFailedEventArgs e)
        {
            if (OnPurchaseFail != null)
            {
                OnPurchaseFail.Invoke(e);
            }
        }
        public void OnLogNativeMessage(LogType type, string message)
        {
            Debug.Log("Appstore native log: " + type + ", message: " + message);
        }

        public void OnPurchaseDeferred(string productId)
        {
        }
    }
}
