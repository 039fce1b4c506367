/*
 * Supplies live-match state for the first-time flow without a live feed. The active match comes
 * from the task manager's next match task, whose type is looked up in the amateur league matches.
 * StartObserving subscribes to the match-viewed and schedule-changed signals, and StopObserving
 * removes the same listeners. A schedule change raises OnLiveMatchStarted when a match is active,
 * and viewing a match raises OnLiveMatchEnded with that match's schedule.
 */
using UnityEngine;
using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Ftue;

namespace Alsanor.RoadToGlory.LiveMatch
{
	public class LiveMatchObserverFtue : ILiveMatchObserver
	{
		[Inject]
		public IMatchScheduleFacade MatchSchedule { get; set; }

		[Inject]
		public ITaskManager TaskManager { get; set; }

		[Inject]
		public IAmateurLeagueModel AmateurLeague { get; set; }

		[Inject]
		public LiveMatchViewedSignal LiveMatchViewedSignal { get; set; }

		[Inject]
		public ScheduleChangedSignal ScheduleChanged { get; set; }

        [Inject]
        public Teams.IUserTeam UserTeam { get; set; }

		public event Action<MatchSchedule> OnLiveMatchEnded;
		public event Action OnLiveMatchStarted;

		/// <summary>
		/// Recomputed on every read. It returns null when there is no next match task or no league
		/// match for that task's type. On a hit it overwrites the stored data's home players before
		/// returning it.
		/// </summary>
		public PostMatchVO ActiveLiveMatch {
			get {

				Task activeMatchTask = TaskManager.NextMatchTaskToPlay ();

				if (activeMatchTask != null && AmateurLeague.Matches.ContainsKey(activeMatchTask.Type))
				{
					AmateurMatchData matchData = AmateurLeague.Matches[activeMatchTask.Type];
					PostMatchVO postMatch = matchData.PostMatchData;

					UpdateWithCurrentTeam(postMatch);
					return postMatch;
                }
                return null;
			}
		}

		/// <summary>
        /// Update Post Match data with UserTeam players state
        /// </summary>
        /// <param name="activeLiveMatch">Active Live Match Data</param>
        void UpdateWithCurrentTeam(PostMatchVO activeLiveMatch)
	    {
            // The list replaces the home side's players outright, so the result shows the user's
            // current active line-up.
            var activePlayers = UserTeam.ActivePlayersVo();
            activeLiveMatch.match.homeTeam.players = activePlayers;
        }

        public MatchSchedule ActiveLiveMatchSchedule {
			get {
				if(ActiveLiveMatch == null)
				{
					return null;
				}

				// ActiveLiveMatch is read twice in this getter, so the task lookup and the player
				// overwrite each run twice per call.
				MatchSchedule schedule = MatchSchedule.MatchProvider.GetScheduleByID(ActiveLiveMatch.match.matchId);
				return schedule;
			}
		}

		public int CurrentTickId {
            // Don't use live match synchronization timestamp in FTUE
			get { return 1; }
		}

		public void StartObserving()
		{
			LiveMatchViewedSignal.AddListener (HandleLiveMatchViewed);
			ScheduleChanged.AddListener (OnScheduleChangedHandler);
		}

		public void StopObserving()
		{
			LiveMatchViewedSignal.RemoveListener (HandleLiveMatchViewed);
			ScheduleChanged.RemoveListener(OnScheduleChangedHandler);
		}

		void OnScheduleChangedHandler()
		{
			UpdateActiveLiveMatchIfAvailable ();
		}

		public void UpdateActiveLiveMatchIfAvailable()
		{
			if (ActiveLiveMatch != null)
			{
				LiveMatchStarted ();
			}
		}

		public bool HasActiveLiveMatch()
		{
			return ActiveLiveMatch != null;
		}

		void LiveMatchStarted()
		{
			if(OnLiveMatchStarted != null)
			{
				OnLiveMatchStarted ();
			}
		}

		void HandleLiveMatchViewed(bool isSkipped)
		{
			// Listeners receive null if no match is active when the viewed signal fires.
			if (OnLiveMatchEnded != null)
			{
				OnLiveMatchEnded (ActiveLiveMatchSchedule);
			}
		}
	}
}
