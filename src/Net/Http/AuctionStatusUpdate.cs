using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class AuctionStatusUpdate
    {
        public string AuctionId { get; set; }
        public int Round { get; set; }
        public int NextBidCoins { get; set; }
        public int NextBidTokens { get; set; }
        public List<AuctionBid> Bids { get; set; }

        public override string ToString()
        {
            return string.Format("auction {0}, round {1}, {2} bids, next bid {3} coins / {4} tokens", AuctionId, Round, Bids == null ? 0 : Bids.Count, NextBidCoins, NextBidTokens);
        }
    }
}
