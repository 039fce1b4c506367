/*
 * Six lower-case actions valued 0 to 5; yes is the default.
 */
namespace Alsanor.RoadToGlory.Tracking
{
    public enum AppRatingAction
    {
        yes,
        no,
        open,
        rate_us,
        no_thanks,
        remind_me_later
    }
}
