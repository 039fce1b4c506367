namespace Alsanor.RoadToGlory.Transfer
{
    public interface IBiddingFilter
    {
    }
}
