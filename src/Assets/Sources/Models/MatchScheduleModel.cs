/*
 * Keeps an in-memory store of match schedules keyed by match ID, answers date- and type-based
 * queries over it, and tracks when matches finish. Adding schedules stores them, sets a reminder
 * for matches whose date TimeUtil.IsInFuture accepts with a one-day span, renumbers league matches
 * by date and dispatches ScheduleChanged. When a reminder fires, post-match data is requested
 * through LoadMatchDataSignal. A played result is copied into the stored schedule and raises
 * MatchPlayed and OnMatchFinished, otherwise a new reminder retries.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Models
{
	public class MatchScheduleModel : IMatchProvider, IMatchScheduleModel
	{
		/// <summary>
		/// Keyed by MatchID, so adding a schedule with an existing ID replaces the stored one.
		/// </summary>
		private Dictionary<string, MatchSchedule> _schedules = new Dictionary<string, MatchSchedule>();

		/// <summary>
		/// Starts with an empty delegate so it can be invoked with no null check when no handler is
		/// attached.
		/// </summary>
		public event Action<MatchSchedule, PostMatchVO> OnMatchFinished = delegate {};

		[Inject]
		public ITimeUtil TimeUtil { get; set; }

		[Inject]
		public IReminderUtil ReminderUtil { get; set; }

		[Inject]
		public MatchPlayedSignal MatchPlayed { get; set; }

		[Inject]
		public ScheduleChangedSignal ScheduleChanged { get; set; }

		[Inject]
		public LoadMatchDataSignal LoadMatchDataSignal { get; set;}

		[Inject]
		public IUserController UserController { get; set; }

		public List<MatchSchedule> GetSchedules()
		{
			return _schedules.Values.OrderBy(x => x.matchDate).ToList();
		}

		public List<MatchSchedule> GetSchedules(MatchSchedule begin, MatchSchedule end)
		{
			List<MatchSchedule> matches = new List<MatchSchedule>();

			foreach (var current in _schedules)
			{
				// Strict comparisons leave out matches dated exactly at begin or end; the result
				// follows dictionary order, not date order.
				if ((begin == null || begin.matchDate < current.Value.matchDate) && (end == null || end.matchDate > current.Value.matchDate))
				{
					matches.Add(current.Value);
				}
			}

			// A non-null end is appended last even if it is not in the store, e.g. begin null and
			// end at day 10 gives every stored match before day 10, then end.
			if (end != null) matches.Add(end);

			return matches;
		}

		public void AddSchedules(List<MatchSchedule> schedules)
		{
			foreach (MatchSchedule schedule in schedules)
			{
				AddScheduleAndSetReminder(schedule);
			}

			// Runs once after the whole batch is stored, so league numbering covers every new
			// match and listeners get a single change signal.
			UpdateAdditionalLeagueDataInSchedules();
			ScheduleChanged.Dispatch();
		}

		public void AddSchedule(MatchSchedule schedule)
		{
			AddScheduleAndSetReminder(schedule);
			UpdateAdditionalLeagueDataInSchedules();
			ScheduleChanged.Dispatch();
		}

		public MatchSchedule GetScheduleByID(string id)
		{
			if (_schedules.ContainsKey(id))
			{
				return _schedules[id];
			}
			return null;
		}

		public MatchSchedule GetNextUpcomingMatch(CompetitionType type = CompetitionType.none)
		{
			MatchSchedule targetMatch = null;
			foreach(var current in _schedules)
			{
				bool isInFuture = current.Value.matchDate > TimeUtil.CurrentTime;
				// Keeps the earliest future match, e.g. with matches at now+2h and then now+1h the
				// second replaces the first; on equal dates the first one found stays.
				bool isEarliest = targetMatch == null || targetMatch.matchDate > current.Value.matchDate;
				bool isCorrectType = type == CompetitionType.none || current.Value.CompetitionType == type;
				if (isInFuture && isEarliest && isCorrectType)
				{
					targetMatch = current.Value;
				}
			}
			return targetMatch;
		}

		public List<MatchSchedule> GetSchedulesByType(CompetitionType type)
		{
			return _schedules.Values.Where(x => x.CompetitionType == type).ToList();
		}
		public List<MatchSchedule> GetPastMatches(int count = 0)
		{
			// Needs both the played flag and a date before now, newest first; count of zero or
			// less returns them all.
			var pastMatches = _schedules.Values.Where(m => m.isPlayed && m.matchDate < TimeUtil.CurrentTime).OrderByDescending(m => m.matchDate);
			if (count <= 0)
			{
				return pastMatches.ToList();
			}
			else
			{
				return pastMatches.Take(count).ToList();
			}
		}

		public bool HasScheduledPracticeMatch()
		{
			return _schedules.Any(x => x.Value.CompetitionType.IsPractice() && !x.Value.isPlayed);
		}

		public MatchSchedule FindScheduledPracticeMatch()
		{
			return _schedules.Values.FirstOrDefault(x => x.CompetitionType.IsPractice() && !x.isPlayed);
		}

		public void GetLastMatch(Action<MatchSchedule, PostMatchVO> callback)
		{
			var lastPlayedMatch = GetPastMatches(1);
			if (lastPlayedMatch.Count == 1)
			{
				var matchSchedule = lastPlayedMatch[0];
				GetPostMatchVOWithoutRewards(matchSchedule, postMatchVO =>
				{
					callback(matchSchedule, postMatchVO);
				});
			}
			else
			{
				// With no past match the callback gets two nulls straight away; otherwise it runs
				// only once the match data has loaded.
				callback(null, null);
			}
		}

		public TimeSpan RemainingTimeUntilPracticeMatch()
		{
			var practiceMatch = FindScheduledPracticeMatch();
			// Stays a zero span when no unplayed practice match exists; it is negative if that
			// match's date has passed.
			TimeSpan time = new TimeSpan();

			if (practiceMatch != null)
			{
				time = practiceMatch.matchDate.Subtract(TimeUtil.CurrentTime);
			}

			return time;
		}

		private void AddScheduleAndSetReminder(MatchSchedule schedule)
		{
			if(TimeUtil.IsInFuture(schedule.matchDate, TimeSpan.FromDays(1)))
			{
				ReminderUtil.SetReminder(schedule, (tickable) => {
					HandleReminderOver(schedule);
				});
			}
			// Stored whether or not a reminder was set.
			_schedules[schedule.MatchID] = schedule;
		}

		private void UpdateAdditionalLeagueDataInSchedules()
		{
			// GetSchedules sorts by date, so MatchIndex is the 1-based chronological position
			// among league matches, e.g. three league matches get 1, 2 and 3; each call replaces
			// the earlier AdditionalData objects.
			var currentLeagueMatches = GetSchedules().Where(x => x.CompetitionType == CompetitionType.league).ToList();
			for(int i = 0; i < currentLeagueMatches.Count; i++)
			{
				MatchSchedule matchSchedule = currentLeagueMatches[i];
				matchSchedule.AdditionalData = new AdditionalLeagueData 
				{ 
					MatchIndex = i + 1
				};
			}
		}

		private void HandleReminderOver(MatchSchedule schedule)
		{
			GetPostMatchVOWithoutRewards(schedule, postMatchVO =>
			{
				UpdateMatchSchedule(schedule, postMatchVO);
			});
		}

		private void UpdateMatchSchedule(MatchSchedule schedule, PostMatchVO postMatchVO)
		{
			if (postMatchVO.IsPlayed)
			{
				// Updates the stored instance for the match ID in the loaded data, not the
				// schedule object passed in.
				var scheduleForMatch = _schedules[postMatchVO.match.matchId];
				scheduleForMatch.isPlayed = true;
				scheduleForMatch.homeGoals = postMatchVO.match.homeGoals;
				scheduleForMatch.awayGoals = postMatchVO.match.awayGoals;
				scheduleForMatch.result = MatchResultUtil.GetMatchResult(postMatchVO.match, UserController.userID);

				MatchPlayed.Dispatch(scheduleForMatch);

				OnMatchFinished(scheduleForMatch, postMatchVO);
			}
			else
			{
				// Match not yet played: sets a reminder with a 3f argument that repeats the load
				// until a played result arrives.
				ReminderUtil.SetReminder(3f, schedule, tickable =>
				{
					HandleReminderOver(schedule);
				});
			}
		}

		private void GetPostMatchVOWithoutRewards(MatchSchedule schedule, Action<PostMatchVO> callback)
		{

			// On failure only a warning is logged, and the given callback is not run.
			LoadMatchDataSignal.Dispatch(schedule.MatchID, callback, (error) =>
			{
				Debug.LogWarning("FAILED TO GET POST MATCH DATA " + error);
			});
		}

	}
}
