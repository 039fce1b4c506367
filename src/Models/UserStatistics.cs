/*
 * Snapshot of a user's standings in league and cups, recent results and float match statistics, as
 * returned by IUserStatisticsParser.
 */
namespace Alsanor.RoadToGlory.Models
{
    public struct UserStatistics
    {
        public int PositionInLeague;

        public int PositionInWeeklyCup;
        public int PositionInChampionsCup;

        /// <summary>
        /// Each entry is a MatchResult flag value, so a draw entry equals 3.
        /// </summary>
        public MatchResult[] PastMatchResults;

        public float GoalsFor;
        public float GoalsAgainst;
        public float AttemptsFor;
        public float AttemptsAgainst;
        public float Passes;
        public float PassesCompleted;
        public float Possesion;

        public float AveragePlayerAge;
    }
}
