/*
 * Declares int-to-string Humanize and int-to-int Round over plain integers.
 */
namespace Alsanor.RoadToGlory.UI.Util
{
    public interface IBigNumbersUtil
    {
        string Humanize(int value);
        int Round(int value);
    }
}
