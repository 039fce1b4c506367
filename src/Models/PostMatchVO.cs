namespace Alsanor.RoadToGlory.Models
{
    public class PostMatchVO
    {
        public MatchVO match { get; set; }

        public SimulationResultsVO SimulationResults { get; set; }

        public RewardsVO rewards { get; set; }

        public bool IsPlayed
        {
            get { return SimulationResults != null && SimulationResults.history != null && SimulationResults.history.Count > 0; }
        }
    }
}
