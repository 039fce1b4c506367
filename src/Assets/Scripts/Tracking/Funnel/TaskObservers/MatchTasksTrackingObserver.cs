/*
 * Turns view show and close events, plus live-match skips, into funnel steps for the three
 * win-match tasks. OnPostConstruct subscribes to the live-match signal and builds three lookup
 * tables keyed by the task the task manager reports as active. OnDestroy removes the listener
 * again. On each view event, the active task picks an inner table and the view type picks a step
 * name. Only a non-empty name is tracked, so views or tasks outside the tables produce nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers
{
	public class MatchTasksTrackingObserver : BaseFunnelTrackingObserver
	{

		// mapping for when a view is shown
		private Dictionary<TaskType, Dictionary<ViewType, string>> _viewOpeningTrackingMapping;

		// mapping for when a view is closed
		private Dictionary<TaskType, Dictionary<ViewType, string>> _viewClosingTrackingMapping;

		/// <summary>
		/// Step name to send when the live match is skipped, one per win-match task. Only
		/// HandleLiveMatchViewed reads it.
		/// </summary>
		private Dictionary<TaskType, string> _skipWatchLiveMatchTrackingCalls;

		[Inject]
		public LiveMatchViewedSignal LiveMatchViewedSignal { get; set; }

		protected override void OnPostConstruct()
		{
			// Paired with RemoveListener in OnDestroy. Without that pairing, the handler would
			// keep tracking after this observer is gone.
			LiveMatchViewedSignal.AddListener(HandleLiveMatchViewed);

			_viewOpeningTrackingMapping = new Dictionary<TaskType, Dictionary<ViewType, string>> ()
			{
				{
					TaskType.task_win_match_1, new Dictionary<ViewType, string>()
					{
						{ViewType.matches, "051_01enter_matches"},
						{ViewType.live_match, "060_01join_match"},
						{ViewType.post_match, "070_01post_match_screen"}
					}
				},
				{
					TaskType.task_win_match_2, new Dictionary<ViewType, string>()
					{
						{ViewType.matches, "270_05enter_matches"},
						{ViewType.dashboard, "271_05enter_dashboard"},
						{ViewType.live_match, "290_05join_match"},
						{ViewType.post_match, "300_05post_match_screen"}
					}
				},
				{
					TaskType.task_win_match_3, new Dictionary<ViewType, string>()
					{
						{ViewType.matches, "450_08enter_matches"},
						{ViewType.dashboard, "451_08enter_dashboard"},
						{ViewType.live_match, "460_08join_match"},
						{ViewType.post_match, "470_08post_match_screen"}
					}
				}
			};

			// Only task_win_match_2 maps feature_tutorial_speech. HandleTracking also requires the
			// matches view in the history before that entry is tracked.
			_viewClosingTrackingMapping = new Dictionary<TaskType, Dictionary<ViewType, string>>() 
			{
				{
					TaskType.task_win_match_1, new Dictionary<ViewType, string>()
					{
						{ViewType.modal_ftue_preview, "050_coach_start_match_next"},
						{ViewType.post_match, "080_01post_match_screen_ok"},
						{ViewType.modal_ftue_collect, "090_coach_prepare_upcoming_challenges_ok"}
					}
				},
				{
					TaskType.task_win_match_2, new Dictionary<ViewType, string>()
					{
						{ViewType.modal_ftue_preview, "260_coach_start_match_next"},
						{ViewType.feature_tutorial_speech, "280_05coach_your_schedule_next"},
						{ViewType.post_match, "310_05post_match_screen_ok"},
						{ViewType.modal_ftue_collect, "320_coach_need_training_ok"}
					}
				},
				{
					TaskType.task_win_match_3, new Dictionary<ViewType, string>()
					{
						{ViewType.modal_ftue_preview, "440_coach_next_opponent_next"},
						{ViewType.post_match, "480_08post_match_screen_ok"},
						{ViewType.modal_ftue_collect, "490_coach_another_victory_ok"}
					}
				}
			};

			_skipWatchLiveMatchTrackingCalls = new Dictionary<TaskType, string> () 
			{
				{ TaskType.task_win_match_1, "061_01skip_live_match" },
				{ TaskType.task_win_match_2, "291_05skip_live_match" },
				{ TaskType.task_win_match_3, "461_08skip_live_match" }
			};
		}

		protected override void OnDestroy()
		{
			LiveMatchViewedSignal.RemoveListener(HandleLiveMatchViewed);
		}

		private void HandleLiveMatchViewed(bool isSkipped)
		{
			// A watched match reports nothing. Only a skip reports a step, and the active task
			// chooses which one.
			if (!isSkipped)
				return;

			string trackingMessage;
			_skipWatchLiveMatchTrackingCalls.TryGetValue(TaskManager.GetActiveTaskType(), out trackingMessage);

			Track(trackingMessage);
		}

		protected override void OnViewClosed(ViewType viewType, object payload, CloseType closeType)
		{
			HandleTracking(viewType, _viewClosingTrackingMapping);
		}

		protected override void OnViewShowed(ViewType viewType, object payload)
		{
			HandleTracking (viewType, _viewOpeningTrackingMapping);
		}

		/// <summary>
		/// Two-level lookup: the active task picks the inner table and the view type picks the step
		/// name. For example, with task_win_match_2 active and the dashboard shown, the opening
		/// table yields "271_05enter_dashboard". The same view under task_win_match_1 has no entry,
		/// so the name stays null and nothing is tracked.
		/// </summary>
		private void HandleTracking(ViewType viewType, Dictionary<TaskType, Dictionary<ViewType, string>> mapping)
		{
			Dictionary<ViewType, string> viewMapping;
			mapping.TryGetValue(TaskManager.GetActiveTaskType (), out viewMapping);

			// Active tasks other than the three win-match tasks have no table, so the event is
			// ignored.
			if (viewMapping == null)
				return;

			string trackingMessage;
			viewMapping.TryGetValue (viewType, out trackingMessage);

			if (!string.IsNullOrEmpty (trackingMessage)) 
			{
				if (viewType == ViewType.feature_tutorial_speech && !ViewManager.GetHistory().Contains(ViewType.matches))
					return; // the feature tutorial speech should only trigger a tracking if it is shown from a match view

				Track (trackingMessage);
			}
		}
	}
}
