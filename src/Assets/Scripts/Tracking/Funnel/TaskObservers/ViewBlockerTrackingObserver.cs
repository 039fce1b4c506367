/*
 * Tracks one funnel step each time the FTUE blocker modal is shown and ignores all other views.
 */
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers
{
    public class ViewBlockerTrackingObserver : BaseFunnelTrackingObserver
    {
        protected override void OnViewShowed(ViewType viewType, object payload)
        {
            TrackIfTrue(viewType == ViewType.modal_ftue_blocker, "999_focus_current_task");
        }
    }
}
