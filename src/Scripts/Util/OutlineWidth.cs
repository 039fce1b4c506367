/*
 * Three widths; Thin is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.Util
{
    public enum OutlineWidth
    {
        Thin,
        Medium,
        Thick
    }
}
