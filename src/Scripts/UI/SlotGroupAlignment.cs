/*
 * Two layout directions; Horizontal is value 0 and the default.
 */
namespace Alsanor.RoadToGlory.UI
{
    public enum SlotGroupAlignment
    {
        Horizontal,
        Vertical
    }
}
