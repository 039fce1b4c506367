/*
 * Starts the auction connection by calling Connect on the injected IAuctionService; the command
 * does nothing else.
 */
using Alsanor.RoadToGlory.Net.Http;

namespace Alsanor.RoadToGlory.Commands
{
    public class ConnectToWebSocketServer : strange.extensions.command.impl.Command
    {
        [Inject]
        public IAuctionService AuctionService { get; set; }

        public override void Execute ()
        {
            AuctionService.Connect ();
        }
    }
}
