namespace Alsanor.RoadToGlory.Models
{
    public class MatchVO
    {
        public string matchId { get; set; }

        public Team homeTeam { get; set; }

        public Team awayTeam { get; set; }

        public int homeGoals { get; set; }

        public int awayGoals { get; set; }
    }
}
