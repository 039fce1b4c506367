/*
 * Hires a premium market player by sending the player's ID as {"player_id": ...} to the backend.
 * The response is then parsed as game state, and the injected success or error handler is called.
 */
using System;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Commands
{
    public class HirePremiumMarketPlayer : TransferCommand
    {
        [Inject]
        public TeamPlayerData PlayerToHire { get; set; }

        [Inject]
        public Action SuccessHandler { get; set; }

        [Inject]
        public Action<Exception> ErrorHandler { get; set; }

        public override void Execute()
        {
            string data = CreatePayloadWithID(PlayerToHire.ID);
            var request = RequestFactory.HirePlayer(data);

            // The base class also releases the command after an error, so a failed hire ends
            // through Release rather than Fail once ErrorHandler has run.
            SendRequest(request, SuccessHandler, ErrorHandler);
        }
    }
}
