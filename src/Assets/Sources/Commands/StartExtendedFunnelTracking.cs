/*
 * Starts the three extended-funnel trackers, for opened views, match results and additional
 * events.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Tracking.ExtendedFunnel;

namespace Alsanor.RoadToGlory.Commands
{
    public class StartExtendedFunnelTracking : Command
    {
        [Inject]
        public IExtendedFunnelOpenedViewTracker ExtendedFunnelOpenedViewTracker { get; set; }

        [Inject]
        public IExtendedFunnelMatchResultTracker ExtendedFunnelMatchResultTracker { get; set; }

        [Inject]
        public IAdditionalExtendedFunnelTracker AdditionalExtendedFunnelTracker { get; set; }

        public override void Execute()
        {
            // The trackers start one after another, in the order listed.
            ExtendedFunnelOpenedViewTracker.StartTracking();
            ExtendedFunnelMatchResultTracker.StartTracking();
            AdditionalExtendedFunnelTracker.StartTracking();
        }
    }
}
