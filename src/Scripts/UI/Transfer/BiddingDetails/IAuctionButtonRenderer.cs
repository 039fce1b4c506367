/*
 * Renders an AuctionButton from a BiddingTransferMarketPlayer; a separate call disables joining
 * without needing the player.
 */
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.UI.Transfer.BiddingDetails
{
    public interface IAuctionButtonRenderer
    {
        void RenderAuctionDetailsButton(AuctionButton auctionButton, BiddingTransferMarketPlayer player);
        void DisableJoinAuction(AuctionButton auctionButton);
    }
}
