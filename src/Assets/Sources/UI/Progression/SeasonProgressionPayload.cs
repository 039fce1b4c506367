using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI.Progression
{
    public class SeasonProgressionPayload
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public RewardsVO Rewards { get; set; }

        public int LeaguePosition { get; set; }

        public bool HasBeenPromoted { get; set; }

        public int OldLeagueLevel { get; set; }

        public int NewLeagueLevel { get; set; }
    }
}
