/*
 * Declares a single parameterless StartTracking call and no matching stop call.
 */
namespace Alsanor.RoadToGlory.Tracking.ExtendedFunnel
{
    public interface IAdditionalExtendedFunnelTracker
    {
        void StartTracking();
    }
}
