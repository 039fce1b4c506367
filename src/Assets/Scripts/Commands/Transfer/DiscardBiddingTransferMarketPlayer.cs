/*
 * Discards a bidding player by dismissing that player's auction event, fetching the events first
 * to find the event ID when none is stored.
 */
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Commands.Transfer
{
    public class DiscardBiddingTransferMarketPlayer : TransferCommand
    {
        [Inject]
        public BiddingTransferMarketPlayer BiddingTransferMarketPlayer { get; set; }

        public override void Execute()
        {
            Retain();
            if (string.IsNullOrEmpty(BiddingTransferMarketPlayer.EventId))
            {
                var getEventsRequest = RequestFactory.GetAuctionEvents();
                Service.SendRequest(getEventsRequest, response =>
                {
                    BiddingTransferMarketPlayer.EventId = GetEventIdForPlayer(response, BiddingTransferMarketPlayer.PlayerData.ID);
                    DoDismissPlayer();
                }, exp =>
                {
                    // A failed event lookup fails the command with no further handling.
                    Fail();
                });
            }
            else
            {
                DoDismissPlayer();
            }
        }

        private void DoDismissPlayer()
        {
            var request = RequestFactory.DismissAuctionEvent(BiddingTransferMarketPlayer.EventId);
            // Release runs after the reply is parsed as game state; on a dismissal error, the base
            // class releases the command with no handler.
            SendRequest(request, () => Release());
        }
    }
}
