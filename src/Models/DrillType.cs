/*
 * Drill categories with explicit values, so reordering the members leaves their numbers unchanged.
 */
namespace Alsanor.RoadToGlory.Models
{
    public enum DrillType
    {
        generic = 0,
        offensive = 1,
        defensive = 2,
        center = 3,
        match = 4
    }
}
