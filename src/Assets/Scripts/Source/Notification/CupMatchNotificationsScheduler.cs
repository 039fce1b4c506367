/*
 * Schedules up to three local notifications around the next upcoming cup match: an optional
 * prepare reminder, a start notice and a follow-up. It gets that match from the injected match
 * schedule model and measures offsets from TimeUtil.CurrentTime. Each offset is passed as seconds
 * from now, with localized text and one shared tag, to the base class Schedule helper. When the
 * model returns no cup match, nothing is scheduled.
 */
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Notification
{
	public class CupMatchNotificationsScheduler : BaseNotificationScheduler
	{
	    public CupMatchNotificationsScheduler()
		{
		}

		[Inject]
		public IMatchScheduleModel MatchScheduleModel { get; set; }

		public override void Schedule ()
		{
			var nextUpcomingScheduleCup = MatchScheduleModel.GetNextUpcomingMatch(CompetitionType.cup);
			if (nextUpcomingScheduleCup == null)
			{
				return;
			}

			var cupMatchTime = nextUpcomingScheduleCup.matchDate;
			var timeSpanUntilCupMatch = cupMatchTime.Subtract(TimeUtil.CurrentTime);

			// The prepare reminder fires 1800 seconds (30 minutes) before kickoff, so it is added
			// only for an unprepared match with more than 30 minutes left; a match 45 minutes away
			// gives 2700 - 1800 = 900 seconds.
			if (!nextUpcomingScheduleCup.IsPrepared && timeSpanUntilCupMatch.TotalMinutes > 30) {
				var prepareNotificationHeader = LocalizationService.GetText("notification_local_cup_match_prepare");
				var prepareNotificationMesssage = LocalizationService.GetText("notification_local_body_cup_match_prepare");
				Schedule((int)timeSpanUntilCupMatch.TotalSeconds - 1800, prepareNotificationHeader, prepareNotificationMesssage, "roadtoglory_cup_match");
			}

			var cupStartMatchNotificationHeader = LocalizationService.GetText("notification_local_cup_match_begins");
			var cupStartMatchNotificationMesssage = LocalizationService.GetText("notification_local_body_cup_match_begins");
			Schedule((int)timeSpanUntilCupMatch.TotalSeconds, cupStartMatchNotificationHeader, cupStartMatchNotificationMesssage, "roadtoglory_cup_match");

			var readyNotificationHeader = LocalizationService.GetText("notification_local_cup_match_ready");
			var readyNotificationMesssage = LocalizationService.GetText("notification_local_body_cup_match_ready");
			// The follow-up fires 300 seconds after the match time.
			Schedule((int)timeSpanUntilCupMatch.TotalSeconds + 300, readyNotificationHeader, readyNotificationMesssage, "roadtoglory_cup_match");
		}
	}
}
