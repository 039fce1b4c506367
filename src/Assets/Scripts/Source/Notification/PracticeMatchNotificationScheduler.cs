/*
 * Schedules a single practice-match notification. It fires after 30 minutes by default. When a
 * practice match is scheduled, the delay becomes the seconds until that match's date plus 300, so
 * 600 seconds left gives 900.
 */
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Notification
{
	public class PracticeMatchNotificationScheduler : BaseNotificationScheduler
	{
		/// <summary>
		/// This fallback of 1800 seconds is used when no practice match is scheduled.
		/// </summary>
		private const int DefaultScheduleTime = 30 * 60;

		public PracticeMatchNotificationScheduler() { }
		
		[Inject]
		public IMatchScheduleModel MatchScheduleModel { get; set; }

		public override void Schedule()
		{
			var timerSeconds = DefaultScheduleTime;
			if (MatchScheduleModel.HasScheduledPracticeMatch())
			{
				var practiceMatchDate = MatchScheduleModel.FindScheduledPracticeMatch().matchDate;
				var secsUntilPracticeMatchAvailable = (int)practiceMatchDate.Subtract(TimeUtil.CurrentTime).TotalSeconds;
				timerSeconds = secsUntilPracticeMatchAvailable + 300;
			}
			var header = LocalizationService.GetText("notification_local_match_practice");
			var message = LocalizationService.GetText("notification_local_body_match_practice");
			Schedule(timerSeconds, header, message, "roadtoglory_practice");
		}
	}
}
