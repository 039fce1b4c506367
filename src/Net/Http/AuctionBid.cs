using LitJson;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class AuctionBid
    {
        public string TeamId { get; set; }
        public string TeamName { get; set; }
        public int Emblem { get; set; }
        public int Coins { get; set; }

        public static AuctionBid Parse(JsonData json)
        {
            return new AuctionBid
            {
                TeamId = json.ParseString("team_id"),
                TeamName = json.ParseString("team_name"),
                Emblem = json.ParseInt32("emblem"),
                Coins = json.ParseInt32("coins")
            };
        }

        public static System.Collections.Generic.List<AuctionBid> ParseList(JsonData json)
        {
            var bids = new System.Collections.Generic.List<AuctionBid>();
            if (json != null && json.IsArray)
            {
                foreach (JsonData bid in json.AsArray)
                {
                    bids.Add(Parse(bid));
                }
            }
            return bids;
        }
    }
}
