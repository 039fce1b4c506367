/*
 * Handles a lost auction: the player's bidding item is discarded through a signal, the player is
 * removed from the bidding market, and a success modal confirms it. The command stays retained
 * until the modal returns a result.
 */
using System;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands.Transfer
{
    public class LostBiddingCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public BiddingTransferMarketPlayer BiddingTransferMarketPlayer { get; set; }

        [Inject]
        public Action OnSucceded { get; set; }

        [Inject]
        public DiscardPlayerBiddingItemSignal DiscardPlayerBiddingItemSignal { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public IBiddingTransferMarket BiddingTransferMarket { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        public override void Execute()
        {
            DiscardPlayerBiddingItemSignal.Dispatch(BiddingTransferMarketPlayer);

            BiddingTransferMarket.RemovePlayer(BiddingTransferMarketPlayer);

            // Chooses the message: a ReclaimTokens of 0 gives the discard text, and any other
            // value, such as 5, gives the reclaim text.
            var localizedKey = BiddingTransferMarketPlayer.ReclaimTokens == 0 ? "transfer_market_confirm_discard" : "transfer_market_confirm_reclaim";

            Retain();

            ViewManager.OpenView(ViewType.modal_success, LocalizationService.GetText(localizedKey), _ => { Release(); });
        }
    }
}
