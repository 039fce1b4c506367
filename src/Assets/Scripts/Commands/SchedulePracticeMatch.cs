/*
 * Asks the backend to set up a practice match for the injected competition type. On success it
 * tracks the event, parses the reply into a schedule, stores it in the schedule model and passes
 * the match date to the success callback. On error the exception goes to the error callback and
 * the command calls Fail instead of Release.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Parser;
using System;

namespace Alsanor.RoadToGlory.Commands {
	public class SchedulePracticeMatch : PostCommand {

		[Inject]
		public CompetitionType CompetitionType { get; set; }

		[Inject]
		public Action<DateTime> SuccessHandler { get; set; }

		[Inject]
		public Action<Exception> ErrorHandler { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public IPracticeMatchScheduleParser PracticeMatchScheduleParser { get; set; }

		[Inject]
		public IMatchScheduleModel MatchScheduleModel { get; set; }

		public override void Execute() {
			Retain();
			BackendRequest request = RequestFactory.SetPracticeMatch(CompetitionType);
			Service.SendRequest(request, response => {
				TrackingService.TrackEvent("practice_match_schedule", CompetitionType.ToString());
				MatchSchedule schedule = PracticeMatchScheduleParser.Parse(response.AsJson, CompetitionType);
				MatchScheduleModel.AddSchedule (schedule);
				SuccessHandler(schedule.matchDate);
				Release();
			}, error => {
				ErrorHandler(error);
				Fail();
			});
		}
	}
}
