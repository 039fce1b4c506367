namespace Alsanor.RoadToGlory.Models
{
    public class CustomizationDataVO
    {
        public int EmblemId { get; set; }

        public int HomeJerseyId { get; set; }

        public int AwayJerseyId { get; set; }
    }
}
