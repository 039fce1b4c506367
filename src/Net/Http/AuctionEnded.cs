namespace Alsanor.RoadToGlory.Net.Http
{
    public class AuctionEnded
    {
    }
}
