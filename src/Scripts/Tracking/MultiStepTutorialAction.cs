/*
 * Three tutorial actions valued 0, 1 and 2; open is the default.
 */
namespace Alsanor.RoadToGlory.Tracking
{
    public enum MultiStepTutorialAction
    {
        open,
        next,
        finish
    }
}
