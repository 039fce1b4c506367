/*
 * Ten lower-case reasons; none comes first, so it is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.Tracking
{
    public enum InsufficientFundsType
    {
        none,
        heal_player,
        rest_player,
        speed_up_drill,
        skip_card_training,
        sign_sponsor,
        sign_premium_player,
        bid_auction_player,
        win_auction_player,
        shop_purchase
    }
}
