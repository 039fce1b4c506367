/*
 * Common read access to match schedules: all of them, by id, by competition type, the next
 * upcoming match, and practice match timing.
 */
using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
	public interface IMatchProvider
	{
		bool HasScheduledPracticeMatch();
		TimeSpan RemainingTimeUntilPracticeMatch();
        List<MatchSchedule> GetSchedules();
        MatchSchedule GetScheduleByID(string id);

        /// <summary>
        /// Callers may omit the type, in which case it defaults to CompetitionType.none.
        /// </summary>
        MatchSchedule GetNextUpcomingMatch(CompetitionType type = CompetitionType.none);

        List<MatchSchedule> GetSchedulesByType(CompetitionType type);
	}
}
