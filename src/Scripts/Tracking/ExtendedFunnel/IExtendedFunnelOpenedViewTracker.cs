/*
 * Has the same single StartTracking shape as the other extended funnel trackers.
 */
namespace Alsanor.RoadToGlory.Tracking.ExtendedFunnel
{
    public interface IExtendedFunnelOpenedViewTracker
    {
        void StartTracking();
    }
}
