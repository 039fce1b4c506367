/*
 * Sends a fixed extended-funnel event each time one of five views opens, looking the view type up
 * in a static table. StartTracking subscribes to the opened-view signal. Views missing from the
 * table are ignored, and nothing limits repeats, so opening a view again sends its event again.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking.ExtendedFunnel
{
    public class ExtendedFunnelOpenedViewTracker : IExtendedFunnelOpenedViewTracker
    {
        [Inject]
        public OpenedViewSignal OpenedViewSignal { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        private static readonly Dictionary<ViewType,string> TrackingCallForOpenedView = new Dictionary<ViewType, string>
        {
            { ViewType.match_setup, "800_prepare_match" },
            { ViewType.transfer_detail, "845_transfer_market_player_auction" },
            { ViewType.premium_detail, "865_transfer_market_player_scouting" },
            { ViewType.live_match, "885_joined_live_match" },
            { ViewType.season_progression, "905_player_got_promoted" }
        };

        public void StartTracking()
        {
            OpenedViewSignal.AddListener(OnOpenedView);
        }

        private void OnOpenedView(ViewOpenSignalPayload openPayload)
        {
            if(TrackingCallForOpenedView.ContainsKey(openPayload.ViewType))
                TrackingService.TrackExtendedFunnel(TrackingCallForOpenedView[openPayload.ViewType]);
        }
    }
}
