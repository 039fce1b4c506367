/*
 * Schedules notifications for up to three upcoming league matches, each getting a prepare, start
 * and follow-up pattern. Schedule keeps the model's league schedules whose isPlayed is false,
 * sorts them by match date and takes the first three. It hands each one to
 * ScheduleNotificationForMatch, which measures offsets from TimeUtil.CurrentTime. With no unplayed
 * league matches the loop runs zero times.
 */
using System.Linq;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Notification
{
	public class LeagueMatchNotificationsScheduler : BaseNotificationScheduler
	{
        public LeagueMatchNotificationsScheduler()
		{
		}
		
		[Inject]
		public IMatchScheduleModel MatchScheduleModel { get; set; }

		public override void Schedule ()
		{
			var upcomingLeagueMatches = MatchScheduleModel.GetSchedulesByType(CompetitionType.league)
				.Where(x => x.isPlayed == false)
				.OrderBy(x => x.matchDate)
				.Take(3);

			// Each match gets its own calls, but all of them share the league match tag.
			foreach (var match in upcomingLeagueMatches) {
				ScheduleNotificationForMatch(match);
			}
		}

		private void ScheduleNotificationForMatch(MatchSchedule match) {
			var upcomingLeagueMatchTime = match.matchDate;
			var timeSpanUntilUpcomingLeagueMatch = upcomingLeagueMatchTime.Subtract(TimeUtil.CurrentTime);

			// The prepare reminder comes 1800 seconds before kickoff, only for an unprepared match
			// with over 30 minutes left; a match two hours away gives 7200 - 1800 = 5400 seconds.
			if (!match.IsPrepared && timeSpanUntilUpcomingLeagueMatch.TotalMinutes > 30) {
				var prepareNotificationHeader = LocalizationService.GetText("notification_local_league_match_prepare");
				var prepareNotificationMesssage = LocalizationService.GetText("notification_local_body_league_match_prepare");
				Schedule((int)timeSpanUntilUpcomingLeagueMatch.TotalSeconds - 1800, prepareNotificationHeader, prepareNotificationMesssage, "roadtoglory_league_match");
			}

			var leagueStartMatchNotificationHeader = LocalizationService.GetText("notification_local_league_match_begins");
			var leagueStartMatchNotificationMesssage = LocalizationService.GetText("notification_local_body_league_match_begins");
			Schedule((int)timeSpanUntilUpcomingLeagueMatch.TotalSeconds, leagueStartMatchNotificationHeader, leagueStartMatchNotificationMesssage, "roadtoglory_league_match");

			var readyNotificationHeader = LocalizationService.GetText("notification_local_league_match_ready");
			var readyNotificationMesssage = LocalizationService.GetText("notification_local_body_league_match_ready");
			// The follow-up comes 300 seconds after the match time.
			Schedule((int)timeSpanUntilUpcomingLeagueMatch.TotalSeconds + 300, readyNotificationHeader, readyNotificationMesssage, "roadtoglory_league_match");
		}
	}
}
