/*
 * Delegate type for handlers that receive a MarkablePlayer and return nothing.
 */
namespace Alsanor.RoadToGlory.UI
{
    public delegate void MarkableButtonClick (MarkablePlayer mark);
}
