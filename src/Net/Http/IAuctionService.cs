/*
 * Live auction client over a websocket. It connects, sends bids with token and coin amounts, and
 * raises events for auction rounds, accepted or rejected bids, status updates, auction end,
 * connection changes and raw messages.
 */
using System;

namespace Alsanor.RoadToGlory.Net.Http
{
    public enum WebsocketConnectionStatus
    {
        not_connected,
        connecting,
        connected,
        disconnected
    }

    public enum BidRejectReason
    {
        not_enough_tokens,
        not_enough_coins,
        not_qualified,
        auction_over
    }

    public interface IAuctionService
    {
        event Action<AuctionRoundStarted> OnRoundStarted;
        event Action<BidRejected> OnBidRejected;
        event Action<BidAccepted> OnBidAccepted;
        event Action<AuctionEnded> OnAuctionEnded;
        event Action<AuctionStatusUpdate> OnStatusUpdate;
        /// <summary>
        /// Each connection change carries the new WebsocketConnectionStatus together with a string.
        /// </summary>
        event Action<WebsocketConnectionStatus, string> OnConnectionStatusUpdate;
        event Action<string> OnWebsocketMessageReceived;

        WebsocketConnectionStatus CurrentConnectionStatus { get; set; }

        bool Connect();
        void SendBid(string auctionId, int tokens, int coins);
        void Disconnect();
    }
}
