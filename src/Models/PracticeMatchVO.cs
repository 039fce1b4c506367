namespace Alsanor.RoadToGlory.Models
{
    public class PracticeMatchVO
    {
        public CompetitionType contractType { get; set; }

        public string matchId { get; set; }

        public string teamId { get; set; }

        public string teamName { get; set; }

        public long matchTime { get; set; }

        public CustomizationDataVO CustomizationData { get; set; }

        public RewardsVO Rewards { get; set; }

        public float Rating { get; set; }
    }
}
