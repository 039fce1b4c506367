/*
 * Fetches the players on the bidding transfer market and passes the JSON response to the bidding
 * market parser, staying retained until the request succeeds or fails.
 */
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Commands
{
    public class GetBiddingMarketPlayers : TransferCommand
    {
        [Inject]
        public IBiddingTransferMarketParser BiddingTransferMarketParser { get; set; }

        public override void Execute()
        {
            Retain();

            // Sent through Service directly instead of the base SendRequest, so the response goes
            // to the bidding market parser rather than the game state parser.
            var request = RequestFactory.GetMarketPlayers();
            Service.SendRequest(request, response => {
                BiddingTransferMarketParser.Parse(response.AsJson);

                Release();
            }, error => {
                Fail();
            });
        }
    }
}
