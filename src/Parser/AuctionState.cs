/*
 * A user's stage in an auction, from not participating, through the lobby and the auction itself,
 * to won or lost.
 */
namespace Alsanor.RoadToGlory.Parser
{
    public enum AuctionState
    {
        not_participating,
        in_lobby,
        in_auction,
        auction_won,
        auction_loss
    }
}
