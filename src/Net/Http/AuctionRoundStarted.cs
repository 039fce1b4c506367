using System;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class AuctionRoundStarted
    {
        public string AuctionId { get; set; }
        public string PlayerId { get; set; }
        public int Round { get; set; }
        public DateTime NextRoundAt { get; set; }
    }
}
