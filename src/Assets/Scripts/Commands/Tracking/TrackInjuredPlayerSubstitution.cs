/*
 * Sends one funnel event when at least one injured active player is missing from the formation
 * being viewed.
 */
using System.Linq;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;

namespace Alsanor.RoadToGlory.Commands.Tracking
{
    public class TrackInjuredPlayerSubstitution : strange.extensions.command.impl.Command
    {
        [Inject]
        public IFormationViewModel FormationViewModel { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }
 
        [Inject]
        public ITrackingService TrackingService { get; set; }
        

        public override void Execute()
        {
            if (HasSubstitutedInjuredPlayer())
                TrackingService.TrackExtendedFunnel("830_injured_player_substituted");
        }

        private bool HasSubstitutedInjuredPlayer()
        {
            var injuredPlayers = UserTeam.ActivePlayerData().Where(x => x.IsInjured);
            // A player counts as substituted when their ID is not a key of viewFormation; with no
            // injured active players, Any returns false and nothing is tracked.
            return injuredPlayers.Any(player => !FormationViewModel.viewFormation.ContainsKey(player.ID));
        }
    }
}
