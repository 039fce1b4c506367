/*
 * Claims a player won at auction by dismissing the auction event tied to that player. If the
 * player has no event ID yet, the auction events are fetched first. The ID of the event matching
 * the player's ID is stored on the player, and then the dismissal is sent. Success dispatches the
 * purchased signal, runs the success handler and releases; any error goes to the error handler and
 * fails the command.
 */
using System;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Commands.Transfer
{
    public class ClaimPlayerCommand : TransferCommand
    {
        [Inject]
        public BiddingTransferMarketPlayer BiddingTransferMarketPlayer { get; set; }

        [Inject]
        public Action SuccessHandler { get; set; }

        [Inject]
        public Action<Exception> ErrorHandler { get; set; }

        [Inject]
        public TransferPlayerPurchasedSignal TransferPlayerPurchasedSignal { get; set; }

        public override void Execute()
        {
            // Retained here because the event lookup is asynchronous; the base SendRequest adds
            // its own retain around the dismissal.
            Retain();

            if (string.IsNullOrEmpty(BiddingTransferMarketPlayer.EventId))
            {
                var getEventsRequest = RequestFactory.GetAuctionEvents();
                Service.SendRequest(getEventsRequest, response =>
                {
                    // Storing the event ID on the player lets a later claim or discard skip this
                    // lookup.
                    BiddingTransferMarketPlayer.EventId = GetEventIdForPlayer(response, BiddingTransferMarketPlayer.PlayerData.ID);
                    DoSignPlayer();
                }, exp =>
                {
                    ErrorHandler(exp);
                    Fail();
                });
            }
            else
            {
                DoSignPlayer();
            }
        }

        private void DoSignPlayer()
        {
            var request = RequestFactory.DismissAuctionEvent(BiddingTransferMarketPlayer.EventId);
            SendRequest(request, () =>
            {
                TransferPlayerPurchasedSignal.Dispatch();
                SuccessHandler();
                Release();
            }, (exp) =>
            {
                ErrorHandler(exp);
                Fail();
            });
        }
    }
}
