/*
 * Stops the funnel tracker.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Tracking.Funnel;

namespace Alsanor.RoadToGlory.Commands
{
    public class StopFunnelTracking : Command
    {
        [Inject]
        public IFunnelTracker FunnelTracker { get; set; }

        public override void Execute()
        {
            FunnelTracker.StopTracking();
        }
    }
}
