/*
 * Plain data records of a season's outcome. One is for the league: final position, promotion, and
 * the league level before and after. The other is for the cup: exit stage and whether the cup was
 * won. Each carries its rewards.
 */
namespace Alsanor.RoadToGlory.Models
{
    public class LeagueProgression : ILeagueProgression
    {
        public int SeasonNumber { get; set; }
        public int Position { get; set; }
        public bool HasBeenPromoted { get; set; }
        public RewardsVO Rewards { get; set; }
        public int OldLeagueLevel { get; set; }
        public int NewLeagueLevel { get; set; }
    }

    public class CupProgression : ICupProgression
    {
        public int SeasonNumber { get; set; }
        public int ExitStage { get; set; }
        public bool HasWonTheCup { get; set; }
        public RewardsVO Rewards { get; set; }
    }

}
