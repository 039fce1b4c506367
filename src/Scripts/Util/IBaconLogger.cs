/*
 * Logs at three levels, each taking an object message.
 */
namespace Alsanor.RoadToGlory.Util
{
    public interface IBaconLogger
    {
        void Log(object message);
        void LogWarning (object message);
        void LogError(object message);
    }
}
