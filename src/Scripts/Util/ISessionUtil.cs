/*
 * Declares Initialize plus read-only session time, round count and starting level.
 */
namespace Alsanor.RoadToGlory.Util
{
    public interface ISessionUtil
    {
        void Initialize();
        int CurrentSessionTime { get; }
        int Rounds { get; }
        float LevelAtSessionStart { get; }
    }
}
