/*
 * Adds shop tracking fields to a caller-supplied dictionary. One overload describes a completed
 * shop purchase, using the product model's gain, cost and currency. The other describes a shop
 * opening from its payload and sets no amount or price.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Commands;

namespace Alsanor.RoadToGlory.Tracking
{
	public class PurchaseParameterAdder : IPurchaseParameterAdder
	{
		[Inject]
		public IUserController UserController { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

        [Inject]
        public IProductModel ProductModel { get; set; }

		public void AddParameters(Dictionary<string, object> data, ShopPurchase shopPurchase, PurchaseAction action)
		{
            IProduct product = ProductModel.GetProductById(shopPurchase.ProductId);
            data["item"] = product.GainType;
			data["action"] = action;
			data["source1"] = shopPurchase.FromView;

			// source2 is added only when the insufficient-funds type is not ShopView.None.
			if (shopPurchase.InsufficientFundsType != ShopView.None)
				data["source2"] = shopPurchase.InsufficientFundsType;

			data["amount"] = product.Gain;
            data["price"] = product.Cost;
            // The currency is sent as the enum name string, while item keeps the gain type value
            // itself.
            data["cur"] = product.CostType.ToString();
		}

		public void AddParameters(Dictionary<string, object> data, OpenShopPayload openShopPayload, PurchaseAction action)
		{
			data["action"] = action;
			data["item"] = openShopPayload.EconomyType;
			data["source1"] = openShopPayload.OpenedFromView;

			if (openShopPayload.InsufficientFundsType != ShopView.None)
				data["source2"] = openShopPayload.InsufficientFundsType;
		}
	}
}
