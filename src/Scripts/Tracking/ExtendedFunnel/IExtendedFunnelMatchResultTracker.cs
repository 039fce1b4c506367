/*
 * Declares only StartTracking; unlike IFunnelTracker, it offers no StopTracking.
 */
namespace Alsanor.RoadToGlory.Tracking.ExtendedFunnel
{
    public interface IExtendedFunnelMatchResultTracker
    {
        void StartTracking();
    }
}
