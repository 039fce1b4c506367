/*
 * Holds at most one store payment awaiting validation and retries it on a tick. A payment added by
 * the store success path is sent out through ValidatePaymentSignal only once StartValidating has
 * allowed it. After that it is resent on each tick while it is not marked as being processed.
 * UpdatePurchaseStatus ends validation by clearing the payment, dispatching the success or failure
 * signal and removing the tick. Entering the background drops the held payment and blocks sending
 * until StartValidating is called again.
 */
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Util;
using System.Collections.Generic;
using Alsanor.Services.InAppPurchase;
using Alsanor.RoadToGlory.Tickable;

namespace Alsanor.RoadToGlory.Economy.Payment
{
    public class PaymentValidator : IPaymentValidator, ITickable
    {
        private bool _allowedToValidate;
        private ProductPayment _unvalidatedPurchase;

        [Inject]
        public IBackendRequestFactory BackendRequestFactory { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public ITickEngine TickEngine { get; set; }

        [Inject]
        public IBaconLogger BaconLogger { get; set; }

        [Inject]
        public IBaconEnvironment BaconEnvironment { get; set; }

        [Inject]
        public ValidatePaymentSignal ValidatePaymentSignal { get; set; }

        [Inject]
        public PaymentValidationSuccess PaymentValidationSuccess { get; set; }

        [Inject]
        public PaymentValidationFailed PaymentValidationFailed { get; set; }

        [Inject]
        public EnterBackgroundSignal EnterBackgroundSignal { get; set; }

        /// <summary>
        /// PaymentService reads this flag to reject new purchases and to drop a second store
        /// success.
        /// </summary>
        public bool IsValidating { get { return _unvalidatedPurchase != null; } }

        [PostConstruct]
        public void PostConstruct()
        {
            // The dropped payment was never confirmed with the store, and no validation signal is
            // dispatched for it.
            EnterBackgroundSignal.AddListener(() =>
            {
                _allowedToValidate = false;
                _unvalidatedPurchase = null;
            });
            AddTick();
        }

        public void StartValidating()
        {
            _allowedToValidate = true;
        }

        public void AddPurchaseToValidate(ProductPayment productPayment)
        {
            // In the editor every payment fails at once, without being held or sent for
            // validation.
            if(BaconEnvironment.IsEditor())
            {
                PaymentValidationFailed.Dispatch(productPayment);
                return;
            }
            BaconLogger.Log("Added purchase to validate: " + productPayment);
            _unvalidatedPurchase = productPayment;
            // The tick is added again here because UpdatePurchaseStatus removes it after each
            // result.
            AddTick();
            TryValidatePurchase(productPayment);
        }

        public void UpdatePurchaseStatus(ProductPayment purchase,
                                         bool validated)
        {
            _unvalidatedPurchase = null;

            if (validated)
            {
                PaymentValidationSuccess.Dispatch(purchase);
            }
            else
            {
                PaymentValidationFailed.Dispatch(purchase);
            }
            RemoveTick();
        }

        public void Tick(float delta,
                         float totalDuration = 0f)
        {
            // Payments marked as being processed are skipped, so a request is not sent again while
            // it is already in flight.
            if (_unvalidatedPurchase == null || _unvalidatedPurchase.BeingProcessed)
            {
                return;
            }
            TryValidatePurchase(_unvalidatedPurchase);
        }

        private void RemoveTick()
        {
            TickEngine.Remove(this);
        }

        private void AddTick()
        {
            TickEngine.Add(this, 10f, false);
        }

        private void TryValidatePurchase(ProductPayment productPayment)
        {
            if(!_allowedToValidate)
            {
                return;
            }
            ValidatePaymentSignal.Dispatch(productPayment);
        }
    }
}
