/*
 * Nine states; the default value 0 is NotBidding, not undefined, which is value 8.
 */
namespace Alsanor.RoadToGlory.Transfer
{
    public enum BiddingStatus
    {
        NotBidding,
        InLobby,
        Won,
        LostNotClaimable,
        LostClaimable,
        Losing,
        Bidding,
        Leading,
        undefined
    }
}
