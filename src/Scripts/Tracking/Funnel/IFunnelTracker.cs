/*
 * Declares paired StartTracking and StopTracking calls, both parameterless and returning nothing.
 */
namespace Alsanor.RoadToGlory.Tracking.Funnel
{
    public interface IFunnelTracker
    {
        void StartTracking();

        void StopTracking();
    }
}
