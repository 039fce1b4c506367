/*
 * Hands the injected transfer market player to the newly added players model through AddPlayer;
 * the command keeps no state and does nothing else with the player.
 */
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Models;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands
{
    public class StoreNewlyAddedPlayerTemporarily : Command
    {

        [Inject]
        public TransferMarketPlayer TransferMarketPlayer { get; set; }

        [Inject]
        public INewlyAddedPlayersModel NewlyAddedPlayersModel { get; set; }

        public override void Execute()
        {
            NewlyAddedPlayersModel.AddPlayer(TransferMarketPlayer);
        }
    }
}
