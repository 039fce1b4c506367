namespace Alsanor.RoadToGlory.Models
{
    public class PostMatchQuoteVO
    {
        public string post_match_quote { get; set; }

        public string post_match_reason { get; set; }
    }
}
