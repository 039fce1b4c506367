/*
 * Opens the shop view for a currency type and records which view the player came from. When the
 * shutdown flag is on and tokens are requested, it shows the shutdown purchase modal instead and
 * tracks nothing. Otherwise it stamps the previous view onto the payload, tracks a shop-open
 * event, and opens the mapped shop view with a mediator payload copied from the request.
 */
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Commands
{
    /// <summary>
    /// Request data for opening a shop; the command fills OpenedFromView itself before tracking.
    /// </summary>
    public class OpenShopPayload
    {
        public EconomyType EconomyType;
        public InsufficientFundsType InsufficientFundsType;
        public ViewType OpenedFromView;
    }

    public class OpenShop : Command
    {
        /// <summary>
        /// Only these five economy types have a shop view; any other type makes GetResourcePath
        /// throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<EconomyType, ViewType> _economyToViewTypeMapping = new Dictionary<EconomyType, ViewType>() {
            { EconomyType.tokens, ViewType.shop_tokens },
            { EconomyType.coins, ViewType.shop_coins },
            { EconomyType.training_cards, ViewType.shop_training_cards },
            { EconomyType.healing_tokens, ViewType.shop_healing_tokens },
            { EconomyType.resting_tokens, ViewType.shop_resting_tokens }
        };

        [Inject]
        public OpenShopPayload OpenShopPayload { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        public override void Execute()
        {
            if(OpenShopPayload.EconomyType == EconomyType.tokens && Constants.SHOW_GAME_SHUTDOWN_IAP)
            {
                ViewManager.OpenView(ViewType.game_shutdown_iap_modal, new ShutdownPayload() { CanContinue = true });
                return;
            }

            // The previous view is written into the injected payload before tracking, so both the
            // tracked event and the mediator payload carry it.
            OpenShopPayload.OpenedFromView = GetPreviousView();
            TrackingService.TrackPurchase(OpenShopPayload, PurchaseAction.shop_open);

            var viewType = GetResourcePath(OpenShopPayload.EconomyType);

            ViewManager.OpenView(viewType, CreateMediatorPayload());
        }

        private ShopMediatorPayload CreateMediatorPayload()
        {
            var result = default(ShopMediatorPayload);
            result.EconomyType = OpenShopPayload.EconomyType;
            result.InsufficientFundsType = OpenShopPayload.InsufficientFundsType;
            result.FromView = OpenShopPayload.OpenedFromView;

            return result;
        }

        private ViewType GetPreviousView()
        {
            // Uses the first entry of the view history; First throws InvalidOperationException if
            // the history is empty.
            return ViewManager.GetHistory().First();
        }

        private static ViewType GetResourcePath(EconomyType economyType)
        {
            return _economyToViewTypeMapping[economyType];
        }
    }
}
