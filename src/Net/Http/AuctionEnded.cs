namespace Alsanor.RoadToGlory.Net.Http
{
    public class AuctionEnded
    {
        public string AuctionId { get; set; }
        public string PlayerId { get; set; }
    }
}
