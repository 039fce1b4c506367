/*
 * Two states; NotBought is value 0 and therefore the default.
 */
namespace Alsanor.RoadToGlory.Transfer
{
    public enum PremiumStatus
    {
        NotBought,
        Bought
    }
}
