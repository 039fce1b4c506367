/*
 * Three quality tiers with implicit values 0, 1 and 2 in declaration order.
 */
namespace Alsanor.RoadToGlory.Teams
{
    public enum PlayerQuality
    {
        Bronze,
        Silver,
        Gold
    }
}
