/*
 * Provides a static Assert call that takes a condition and an optional message.
 */
namespace Alsanor.RoadToGlory.Util
{
    public static class AssertUtil
    {
        public static void Assert(bool condition, string message = "")
        {
        }
    }
}
