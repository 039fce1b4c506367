/*
 * Requests the premium market players through the base SendRequest, which parses the reply as game
 * state and keeps the command retained until it arrives.
 */
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Commands
{
    public class GetPremiumMarketPlayers : TransferCommand
    {
        public override void Execute()
        {
            var request = RequestFactory.GetPremiumPlayers();
            SendRequest(request);
        }
    }
}
