/*
 * Tracks one "use_card" event per card applied to a player, each with a count of 1 and the
 * player's ID.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;

namespace Alsanor.RoadToGlory.Commands.Tracking
{
    public class TrackUseCards : strange.extensions.command.impl.Command
    {
        [Inject]
        public TeamPlayerData TeamPlayerData { get; set; }

        [Inject]
        public List<CardType> Cards { get; set; }

        [Inject]
        public ITrackingService TrackingService { get; set; }

        public override void Execute()
        {
            // Duplicate cards produce one event each, and an empty list sends nothing.
            foreach (var card in Cards)
            {
                TrackingService.TrackEvent("use_card", card, 1, TeamPlayerData.ID);
            }
        }
    }
}
