/*
 * Confirms a completed shop purchase. It looks up the bought product and builds a localized
 * success message from a key chosen by the product's gain type and the gained amount. It then
 * tracks a purchase_done event and opens the success modal with that message.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Commands
{
	public class PurchaseSuccess : Command
	{
		[Inject]
        public ShopPurchase ShopPurchase { get; set; }

		[Inject]
		public ILocalizationHelper LocalizationHelper { get; set; }

		[Inject]
		public ILocalizationService LocalizationService { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		[Inject]
		public IProductModel ProductModel { get; set; }

		public override void Execute()
		{
			var product = ProductModel.GetProductById(ShopPurchase.ProductId);
			string messageKey = LocalizationHelper.GetPurchaseMessageKey(product.GainType);
			// The gain amount is passed as the format argument of the localized text.
			string message = LocalizationService.GetText(messageKey, product.Gain);
			TrackingService.TrackPurchase(ShopPurchase, PurchaseAction.purchase_done);
			ViewManager.OpenView(ViewType.modal_success, message);
		}
	}
}
