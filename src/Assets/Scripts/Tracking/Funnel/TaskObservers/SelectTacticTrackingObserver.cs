/*
 * Reports funnel steps for the select-tactic task. It tracks entering the squad and tactics view
 * or the tactic selection view, closing the coach preview and collect modals, and how tactic
 * selection was closed.
 */
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers
{
    public class SelectTacticTrackingObserver : BaseFunnelTrackingObserver
    {
        protected override void OnViewShowed(ViewType viewType, object payload)
        {
            TrackIfTrue(viewType == ViewType.squad_and_tactics, "221_04enter_squad_and_tactics");
            TrackIfTrue(viewType == ViewType.tactics_select, "230_04enter_tactics");
        }

        protected override void OnViewClosed(ViewType viewType, object payload, CloseType closeType)
        {
            TrackIfTrue(viewType == ViewType.modal_ftue_preview, "220_coach_select_tactic_next");
            TrackIfTrue(viewType == ViewType.modal_ftue_collect, "250_04coach_claim_reward");

            // An Ok close reports the selected step with the close payload as extra data. Any
            // other close type counts as cancel.
            if (viewType == ViewType.tactics_select)
                Track(closeType == CloseType.Ok ? "240_04tactic_selected_ok" : "241_04tactic_selected_cancel", payload);
        }
    }
}
