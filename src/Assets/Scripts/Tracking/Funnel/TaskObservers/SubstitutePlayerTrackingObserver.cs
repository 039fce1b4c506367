/*
 * Reports funnel steps for the substitute-player task from view events and two team signals.
 * OnPostConstruct subscribes to the formation-change and bench-swap signals, and OnDestroy removes
 * both. Each dispatch of either signal tracks one fixed step name. View events cover the purchase
 * confirmation close, entering squad and tactics, and the coach preview and collect modals.
 */
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Model;

namespace Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers
{
    public class SubstitutePlayerTrackingObserver : BaseFunnelTrackingObserver
    {
        [Inject]
        public ChangeFormationSignal ChangeFormationSignal { get; set; }

        [Inject]
        public SwappedInBenchPlayerSignal SwappedInBenchPlayerSignal { get; set; }

        protected override void OnPostConstruct()
        {
            ChangeFormationSignal.AddListener(OnFormationChanged);
            SwappedInBenchPlayerSignal.AddListener(OnSwappedInBenchPlayer);
        }

        protected override void OnDestroy()
        {
            ChangeFormationSignal.RemoveListener(OnFormationChanged);
            SwappedInBenchPlayerSignal.RemoveListener(OnSwappedInBenchPlayer);
        }

        protected override void OnViewShowed(ViewType viewType, object payload)
        {
            TrackIfTrue(viewType == ViewType.squad_and_tactics, "180_03enter_squad_and_tactics");
        }

        protected override void OnViewClosed(ViewType viewType, object closingPayload, CloseType closeType)
        {
            // Closing the purchase confirmation tracks Ok or Cancel and returns early. Other close
            // types track nothing here, and the modal checks below are skipped.
            if (viewType == ViewType.player_purchase_confirm)
            {
                TrackIfTrue(closeType == CloseType.Ok, "160_player_signed_go_to_squad");
                TrackIfTrue(closeType == CloseType.Cancel, "161_player_signed_close");

                return;
            }

            TrackIfTrue(viewType == ViewType.modal_ftue_preview, "170_coach_put_player_in_formation_next");
            TrackIfTrue(viewType == ViewType.modal_ftue_collect, "210_03coach_claim_reward");
        }

        /// <summary>
        /// The formation changes themselves are not sent, only the save step.
        /// </summary>
        void OnFormationChanged(IFormationChanges formationChanges)
        {
            Track("200_03save_changes");
        }

        void OnSwappedInBenchPlayer()
        {
            Track("190_03player_moved_into_lineup");
        }
    }
}
