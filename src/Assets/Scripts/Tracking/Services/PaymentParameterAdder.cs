/*
 * Fills a caller-supplied dictionary with payment tracking fields for token purchases. One
 * overload reads the SDK product and transaction from a completed payment. The other looks up the
 * SDK product by id in the payment service's product list and writes no order id. Both take the
 * quantity from the game's own product model.
 */
using System.Linq;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Economy.Payment;
using Alsanor.RoadToGlory.User;
using Alsanor.Services.InAppPurchase;

namespace Alsanor.RoadToGlory.Tracking
{
	public class PaymentParameterAdder : IPaymentParameterAdder
	{
		[Inject]
		public IUserController UserController { get; set; }

        [Inject]
        public IProductModel ProductModel { get; set; }

		[Inject]
		public IPaymentService PaymentService { get; set; }

		public void AddParameters(Dictionary<string, object> data, PaymentAction action, ProductPayment payment, string errorMessage = "")
		{
			Product sdkProduct = payment.SDKProduct;
            IProduct product = ProductModel.GetProductById(sdkProduct.productId);

			data["step"] = action;
			data["item"] = "tokens";
			data["price"] = sdkProduct.priceAmount;
			data["cur"] = sdkProduct.currencyCode;
			data["order_id"] = payment.Transaction.transactionId;

			if (!string.IsNullOrEmpty (errorMessage))
				data["st1"] = errorMessage;
			
			data["product_id"] = sdkProduct.productId;
			// Falls back to "N/A" when the product model has no product for the SDK id.
			data["quantity"] = product == null ? "N/A" : product.Gain.ToString();
		}

		public void AddParameters(Dictionary<string, object> data, PaymentAction action, string productId, string errorMessage = "")
		{
			// LINQ First throws InvalidOperationException when no SDK product has this id.
			Product sdkProduct = PaymentService.Products.First(x => x.productId == productId);
            IProduct product = ProductModel.GetProductById(productId);

			data["step"] = action;
			data["item"] = "tokens";
			data["price"] = sdkProduct.priceAmount;
			data["cur"] = sdkProduct.currencyCode;

			if (!string.IsNullOrEmpty (errorMessage))
				data["st1"] = errorMessage;

			data["product_id"] = sdkProduct.productId;
            data["quantity"] = product == null ? "N/A" : product.Gain.ToString();
		}
	}
}
