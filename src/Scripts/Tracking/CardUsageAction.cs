/*
 * Four actions valued 0 to 3; open is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.Tracking
{
    public enum CardUsageAction
    {
        open,
        close,
        back,
        uncover_all
    }
}
