/*
 * Sends one extended-funnel event for each of the first three distinct matches whose result screen
 * is opened, using the names in _trackingCalls in order. Counted match ids are kept in
 * _trackedMatchIds and saved to BaconStorage under a fixed key after each event. StartTracking
 * reloads them, so counting continues across sessions, and reopening an already counted result
 * sends nothing.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking.ExtendedFunnel
{
    public class ExtendedFunnelMatchResultTracker : IExtendedFunnelMatchResultTracker
    {
        [Inject]
        public OpenedViewSignal OpenedViewSignal { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IBaconStorage BaconStorage { get; set; }

        private const string TrackedMatchResultsKey = "TRACKED_MATCH_RESULTS";
        private readonly List<string> _trackingCalls = new List<string>
        {
            "890_view_match_results1",
            "895_view_match_results2",
            "900_view_match_results3"
        };
        /// <summary>
        /// Its length is the index of the next event name to send, from 0 up to the number of
        /// tracking calls.
        /// </summary>
        private List<string> _trackedMatchIds = new List<string>();

        public void StartTracking()
        {
            OpenedViewSignal.AddListener(OnOpenedView);
            LoadPersistedTrackingCalls(); 
        }

        private void OnOpenedView(ViewOpenSignalPayload info)
        {
            if (info.ViewType != ViewType.match_result) return;
            PostMatchVO payload = (PostMatchVO) info.Payload;
            
            // For example, with two ids stored, a new match sends "900_view_match_results3" and
            // stores its id. From then on Count equals 3 and every result returns here.
            if (_trackedMatchIds.Contains(payload.match.matchId) || _trackedMatchIds.Count == _trackingCalls.Count)
                return;

            TrackingService.TrackExtendedFunnel(_trackingCalls[_trackedMatchIds.Count]);
            SaveTrackingCallHappened(payload);
        }

        private void SaveTrackingCallHappened(PostMatchVO payload)
        {
            _trackedMatchIds.Add(payload.match.matchId);
            BaconStorage.Save(TrackedMatchResultsKey, _trackedMatchIds, false);
        }

        private void LoadPersistedTrackingCalls()
        {
            if (BaconStorage.Exists(TrackedMatchResultsKey))
                _trackedMatchIds = BaconStorage.Load<List<string>>(TrackedMatchResultsKey);
        }
    }
}
