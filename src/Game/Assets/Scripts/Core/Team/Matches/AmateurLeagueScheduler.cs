/*
 * Builds and serves match schedules for the amateur league from the matches already held in the
 * amateur league model, keyed by task type. Whether a match counts as played depends on whether
 * its task is active or resolved in the task manager. Played matches are dated slightly in the
 * past and the rest two days ahead. CreateSchedules must run before the query methods return
 * anything. In FTUE each new task start re-evaluates every schedule and dispatches ScheduleChanged
 * so views refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Models
{
    public class AmateurLeagueScheduler : IAmateurMatchScheduler
    {
        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [Inject]
        public IAmateurLeagueModel AmateurLeague { get; set; }

        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ScheduleChangedSignal ScheduleChanged { get; set; }

        [Inject]
        public ITimeUtil timeUtil { get; set; }

        [Inject]
        public ITeamsModel TeamsModel { get; set; }

        [Inject]
        public StartedNewTaskSignal StartedNewTaskSignal { get; set; }

        /// <summary>
        /// One schedule per task; CreateSchedules rebuilds it, and RefreshSchedules only updates
        /// entries already in it.
        /// </summary>
        private readonly Dictionary<TaskType, MatchSchedule> _amateurSchedules = new Dictionary<TaskType, MatchSchedule>();

        [PostConstruct]
        public void PostConstruct()
        {
            // The listener is registered only if the user is in FTUE when this object is
            // constructed.
            if (UserController.IsFTUE())
                StartedNewTaskSignal.AddListener(RefreshSchedules);
        }

        public bool HasScheduledPracticeMatch()
        {
            return true;
        }

        public TimeSpan RemainingTimeUntilPracticeMatch()
        {
            return new TimeSpan(1);
        }

        private void RefreshSchedules()
        {
            foreach (var item in _amateurSchedules)
            {
                UpdateSchedulePlayedState(item.Value, item.Key);
            }

            ScheduleChanged.Dispatch();
        }

        public List<MatchSchedule> GetSchedules()
        {
            return _amateurSchedules.Values.ToList();
        }

        public MatchSchedule GetScheduleByID(string id)
        {
            return _amateurSchedules.Values.FirstOrDefault(x => x.MatchID == id);
        }

        /// <summary>
        /// Returns the first schedule that is played but not yet viewed, in dictionary enumeration
        /// order; type none matches any competition, and null is returned when none qualifies.
        /// </summary>
        public MatchSchedule GetNextUpcomingMatch(CompetitionType type = CompetitionType.none)
        {
            return _amateurSchedules.Values.FirstOrDefault(m =>
            {
                bool sameCompetitionType = type == CompetitionType.none || m.CompetitionType == type;
                return m.isPlayed && !m.isViewed && sameCompetitionType;
            });
        }

        public List<MatchSchedule> GetSchedulesByType(CompetitionType type)
        {
            return _amateurSchedules.Values.Where(x => x.CompetitionType == type).ToList();
        }

        /// <summary>
        /// Clears first so a rebuild drops schedules for matches no longer in the model, then
        /// dispatches a single change signal after all entries are built.
        /// </summary>
        public void CreateSchedules()
        {
            _amateurSchedules.Clear();
            foreach (var pair in AmateurLeague.Matches)
            {
                var match = pair.Value.PostMatchData.match;
                var task = pair.Key;

                var schedule = CreateScheduleForMatch(match);
                schedule.isViewed = AmateurLeague.HasViewedMatchForTask(task);
                UpdateSchedulePlayedState(schedule, task);

                _amateurSchedules[task] = schedule;
            }

            ScheduleChanged.Dispatch();
        }

        /// <summary>
        /// Finds the task by reference equality; a schedule not held here yields the default
        /// TaskType. A match is blocked when its task is neither active nor resolved and is the
        /// next match task to play.
        /// </summary>
        public bool IsMatchBlocked(MatchSchedule schedule)
        {
            var type = _amateurSchedules.FirstOrDefault(x => x.Value == schedule).Key;
            return !IsMatchViewable(type) && TaskManager.NextMatchTaskToPlay().Type == type;
        }

        private void UpdateSchedulePlayedState(MatchSchedule schedule, TaskType task)
        {
            if (IsMatchViewable(task))
            {
                // Five seconds before now keeps the date on the current day, so the match list
                // shows it under the "current" separator. Two days ahead falls beyond tomorrow and
                // lands under "upcoming".
                schedule.matchDate = TimeUtil.CurrentTime.AddSeconds(-5);
                schedule.isPlayed = true;
            }
            else
            {
                schedule.matchDate = TimeUtil.CurrentTime.AddDays(2);
                schedule.isPlayed = false;
            }
        }

        private bool IsMatchViewable(TaskType task)
        {
            return TaskManager.IsTaskActive(task) || TaskManager.IsTaskResolved(task);
        }

        private MatchSchedule CreateScheduleForMatch(MatchVO match)
        {
            var matchSchedule = new MatchSchedule ();
            matchSchedule.awayGoals = match.awayGoals;
            matchSchedule.homeGoals = match.homeGoals;
            matchSchedule.MatchID = match.matchId;
            matchSchedule.CompetitionType = CompetitionType.amateur_league;
            matchSchedule.result = ResultForScore (match.homeGoals, match.awayGoals);
            matchSchedule.markedPlayers = MarkPlayers (match);
            // The team object returned by GetTeamById has its name and customization overwritten
            // with the values stored in the match data.
            matchSchedule.HomeTeam = TeamsModel.GetTeamById (match.homeTeam.ID);
            matchSchedule.HomeTeam.name = match.homeTeam.name;
            matchSchedule.HomeTeam.CustomizationData = new CustomizationDataVO
                {
                    EmblemId = match.homeTeam.CustomizationData.EmblemId, 
                    AwayJerseyId = match.homeTeam.CustomizationData.AwayJerseyId, 
                    HomeJerseyId = match.homeTeam.CustomizationData.HomeJerseyId
                };
            matchSchedule.AwayTeam = TeamsModel.GetTeamById (match.awayTeam.ID);
            matchSchedule.AwayTeam.name = match.awayTeam.name;
            matchSchedule.AwayTeam.CustomizationData = new CustomizationDataVO
            {
                        EmblemId = match.awayTeam.CustomizationData.EmblemId,
                        AwayJerseyId = match.awayTeam.CustomizationData.AwayJerseyId,
                        HomeJerseyId = match.awayTeam.CustomizationData.HomeJerseyId
            };


            return matchSchedule;
        }

        /// <summary>
        /// Home goals count as the player's score, so 2 home goals against 1 away gives PlayerWon
        /// and 1–1 gives Draw.
        /// </summary>
        private MatchResult ResultForScore(int playerScore, int opponentScore)
        {
            return playerScore > opponentScore ? MatchResult.PlayerWon : playerScore < opponentScore ? MatchResult.PlayerLost : MatchResult.Draw;
        }

        /// <summary>
        /// Marks the first two away players; the away team must have at least two players or the
        /// indexer throws.
        /// </summary>
        private List<string> MarkPlayers (MatchVO match)
        {
            return new List<string> {match.awayTeam.players[0].ID, match.awayTeam.players[1].ID};
        }
    }
}
