/*
 * Thirteen element kinds; none comes first, so it is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.UI
{
    public enum TeamPlayerElementType
    {
        none,
        name,
        position,
        quality,
        rating,
        condition,
        jersey,
        fullBody,
        simpleCircle,
        tacklingStyle,
        specialAbility,
        marking,
        centerStatus
    }
}
