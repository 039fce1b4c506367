using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class BidAccepted
    {
        public string PlayerId { get; set; }
        public int NextBidCoins { get; set; }
        public int TokensLeft { get; set; }
        public List<AuctionBid> Bids { get; set; }
    }
}
