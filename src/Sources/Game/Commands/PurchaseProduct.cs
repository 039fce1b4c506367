/*
 * Buys the product named in the injected shop purchase. Products priced in store currency go to
 * the payment service, and the command ends when Execute returns. Any other product is bought
 * through a backend request whose reply updates economy state, runs the optional success callback
 * and dispatches the success signal. An error dispatches the failed signal and fails the command.
 */
using LitJson;

using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Economy.Payment;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Economy;
using System;

namespace Alsanor.RoadToGlory.Commands
{
    public class PurchaseProduct : PostCommand
    {
        [Inject]
        public ShopPurchase ShopPurchase { get; set; }

        [Inject]
        public Action OnSuccess { get; set; }

        [Inject]
        public IEconomyParser EconomyParser { get; set; }

        [Inject]
        public IPaymentService PaymentService { get; set; }

        [Inject]
        public IProductModel ProductModel { get; set; }

        [Inject]
        public PurchaseSuccessSignal PurchaseSuccessSignal { get; set; }

        [Inject]
        public PurchaseFailedSignal PurchaseFailedSignal { get; set; }

        public override void Execute()
        {
            var purchaseProduct = ProductModel.GetProductById(ShopPurchase.ProductId);

            // Only the backend branch retains the command, because only it waits on a callback
            // here.
            if(purchaseProduct.CostType == EconomyType.store)
            {
                PaymentService.InitiatePurchase(ShopPurchase);
            }
            else
            {
                Retain();
                BackendRequest request = RequestFactory.PurchaseProduct(CreatePayload(purchaseProduct.Id));
                Service.SendRequest(request,
                    (response) =>
                    {
                        var jsonResponse = response.AsJson;
                        EconomyParser.Parse(jsonResponse);

                        // The success callback is invoked only when one was injected.
                        if (OnSuccess != null)
                        {
                            OnSuccess();
                        }

                        // The economy is parsed and the callback run before the success signal is
                        // dispatched.
                        PurchaseSuccessSignal.Dispatch(ShopPurchase);

                        Release();
                    }, error => {
                        PurchaseFailedSignal.Dispatch(ShopPurchase);
                        Fail();
                    });
            }
        }

        /// <summary>
        /// Builds the request body; for example, id "p1" gives {"purchase_id":"p1"}. This overload
        /// takes the product id, while the parameterless base version returns an empty object.
        /// </summary>
        private string CreatePayload(string id)
        {
            var result = new JsonData();
            result["purchase_id"] = id;

            return result.ToJson();
        }
    }
}
