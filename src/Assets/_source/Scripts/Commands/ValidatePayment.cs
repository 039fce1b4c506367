/*
 * Sends a store purchase's receipt to the backend for validation and records the outcome. The
 * payment is flagged as being processed while the request is in flight. On success the purchase is
 * marked valid, the economy data in the response is parsed and the result is tracked. On a failure
 * with a 400 status, the purchase is marked invalid and tracked as a validation error. Other
 * statuses are tracked as validation failed and leave the purchase status unchanged. On every
 * failure path the processing flag is cleared.
 */
using System;
using Alsanor.RoadToGlory.Economy.Payment;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Util;
using Alsanor.Services.InAppPurchase;
using Alsanor.RoadToGlory.Tracking;

namespace Alsanor.RoadToGlory.Commands
{
    public class ValidatePayment : PostCommand
    {
        [Inject]
        public ProductPayment ProductPayment { get; set; }

        [Inject]
        public IPaymentValidator PaymentValidator { get; set; }

        [Inject]
        public IEconomyParser EconomyParser { get; set; }

        [Inject]
        public IBaconLogger BaconLogger { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        public override void Execute()
        {
            // The flag is set before any request goes out, and within this command only
            // ValidationFailed clears it.
            ProductPayment.BeingProcessed = true;

            Retain();

            string json = CreatePayload();

            BackendRequest request = RequestFactory.GetReceiptStatus(json);
            Service.SendRequest(request, 
                response => { ValidationSuccess(response.AsJson); Release(); }, 
                error => { ValidationFailed(error); Fail();}
            );
        }

        private void ValidationSuccess(LitJson.JsonData response)
        {
            // A null body throws here inside the success callback, before the purchase status or
            // the economy data is touched.
            if (response == null)
                throw new Exception("Validation response null");

            BaconLogger.Log("Validation success: " + response.ToJson());
            PaymentValidator.UpdatePurchaseStatus(ProductPayment, true);
            EconomyParser.Parse(response);
            TrackingService.TrackPayment(PaymentAction.validation_succes, ProductPayment, string.Empty);
        }

        private void ValidationFailed(BackendException exception)
        {
            IRequestExceptionResponse response = exception.GetExceptionResponse();
            // When the exception carries no response, nothing is updated or tracked, and only the
            // processing flag is cleared below.
            if (response != null)
            {
                // Only a status of exactly 400 marks the receipt as defective; any other status
                // leaves the purchase status as it was.
                bool defectReceipt = (int)response.StatusCode == 400;
                if (defectReceipt)
                {
                    PaymentValidator.UpdatePurchaseStatus(ProductPayment, false);
                    BaconLogger.LogWarning("Validation error: " + response.Body);
                    TrackingService.TrackPayment(PaymentAction.validation_error, ProductPayment, response.Body);
                }
                else
                {
                    TrackingService.TrackPayment(PaymentAction.validation_failed, ProductPayment, response.Body);
                }
            }
            ProductPayment.BeingProcessed = false;
        }

        protected override string CreatePayload()
        {
            var json = new LitJson.JsonData();
            json["price"] = (double)ProductPayment.SDKProduct.priceAmount;
            json["currency"] = ProductPayment.SDKProduct.currencyCode;
            json["platform"] = GetStorePlatform(ProductPayment.Transaction);
            json["receipt"] = ProductPayment.Transaction.receiptInBase64;
            json["signature"] = ProductPayment.Transaction.signature;
            return json.ToJson();
        }

        private string GetStorePlatform(Transaction transaction)
        {
            // Only the unknown, Apple and Google store ids have their own names; any other store
            // id is sent to the backend as "other".
            switch (transaction.storeId)
            {
                case StoreId.UnknownStore:
                    return "unknown";
                case StoreId.AppleStore:
                    return "apple";
                case StoreId.GooglePlayStore:
                    return "google";
                default:
                    return "other";
            }
        }
    }
}
