namespace Alsanor.RoadToGlory.Models
{
    public class PracticeMatchCandidatesVO
    {
        public PracticeMatchVO local { get; set; }

        public PracticeMatchVO national { get; set; }

        public PracticeMatchVO international { get; set; }

        public PracticeMatchVO GetPracticeMatchByContract(CompetitionType contractType)
        {
            switch (contractType)
            {
                case CompetitionType.practice_local: return local;
                case CompetitionType.practice_national: return national;
                case CompetitionType.practice_international: return international;
                default: return null;
            }
        }
    }
}
