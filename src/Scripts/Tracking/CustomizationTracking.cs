/*
 * Three customization kinds; Emblem is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.Tracking
{
    public enum CustomizationTrackingType
    {
        Emblem,
        HomeJersey,
        AwayJersey
    }
}
