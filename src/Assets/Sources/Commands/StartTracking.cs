/*
 * Initializes the tracking service.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.Tracking;

namespace Alsanor.RoadToGlory.Commands
{
    public class StartTracking : Command
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }

        public override void Execute()
        {
            TrackingService.Initialize();
        }
    }
}
