/*
 * Two close results; Cancel is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.View
{
    public enum CloseType
    {
        Cancel,
        Ok
    }
}
