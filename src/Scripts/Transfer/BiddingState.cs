using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Transfer
{
    // Older names of the auction states: the first bid on a player not yet bid on joins the lobby.
    public static class BiddingState
    {
        public const AuctionState PendingFirstBid = AuctionState.not_participating;
    }
}
