namespace Alsanor.RoadToGlory.Net.Http
{
    public class BidRejected
    {
        public string AuctionId { get; set; }
        public BidRejectReason Reason { get; set; }
    }
}
