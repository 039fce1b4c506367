/*
 * Three notification kinds; injury is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.UI
{
    public enum PlayerNotificationType
    {
        injury,
        yellow_card,
        red_card
    }
}
