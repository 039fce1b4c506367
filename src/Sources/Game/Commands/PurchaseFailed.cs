/*
 * Handles a failed shop purchase by showing the failure modal with the localized purchase_failed
 * text and tracking a purchase_failed event for the purchase.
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
	public class PurchaseFailed : Command
	{
		[Inject]
        public ShopPurchase ShopPurchase { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		[Inject]
		public ILocalizationService LocalizationService { get; set; }

		[Inject]
		public IProductModel ProductModel { get; set; }

		public override void Execute()
		{
			// The modal is opened before the failure is tracked.
			ViewManager.OpenView(ViewType.modal_failure, LocalizationService.GetText("purchase_failed"));
			TrackingService.TrackPurchase(ShopPurchase, PurchaseAction.purchase_failed);
		}
	}
}
