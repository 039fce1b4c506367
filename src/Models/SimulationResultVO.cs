using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models
{
    public class SimulationResultVO
    {
        public Dictionary<GameStatEnum, int> gameStats { get; set; } = new Dictionary<GameStatEnum, int>();

        public TacticsType tactic { get; set; }

        public PostMatchQuoteVO quote { get; set; } = new PostMatchQuoteVO();

        public List<string> InjuredPlayers { get; set; } = new List<string>();

        public List<string> redCardPlayers { get; set; } = new List<string>();

        public List<string> yellowCardPlayers { get; set; } = new List<string>();
    }
}
