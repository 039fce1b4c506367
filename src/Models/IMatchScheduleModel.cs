/*
 * Extends IMatchProvider with adding schedules, queries over a range and over past matches, lookup
 * of the practice match, and a finish event that carries the post-match data.
 */
using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
	public interface IMatchScheduleModel : IMatchProvider
	{
	    event Action<MatchSchedule, PostMatchVO> OnMatchFinished;

	    List<MatchSchedule> GetSchedules(MatchSchedule begin, MatchSchedule end);
		void AddSchedule(MatchSchedule schedule);
		void AddSchedules(List<MatchSchedule> schedules);
	    List<MatchSchedule> GetPastMatches(int count = 0);

	    MatchSchedule FindScheduledPracticeMatch();

        /// <summary>
        /// Delivers the last match and its post-match data through a callback rather than a return
        /// value.
        /// </summary>
        void GetLastMatch(Action<MatchSchedule, PostMatchVO> callback);
	}
}
