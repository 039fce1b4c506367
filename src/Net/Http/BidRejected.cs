namespace Alsanor.RoadToGlory.Net.Http
{
    public class BidRejected
    {
        public BidRejectReason Reason { get; set; }
    }
}
