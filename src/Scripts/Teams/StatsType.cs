/*
 * Six stat kinds with implicit values 0 through 5 in declaration order.
 */
namespace Alsanor.RoadToGlory.Teams
{
    public enum StatsType
    {
        Pass,
        Intercept,
        Scoring,
        Blocking,
        Control,
        Tackling
    }
}
