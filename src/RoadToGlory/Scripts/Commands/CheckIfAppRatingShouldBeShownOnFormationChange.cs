/*
 * Rating trigger after a formation change. It returns true as soon as any value from
 * GetSubbedInPlayersPositions resolves through UserTeam.PlayerByID to a player whose level quality
 * is Gold or Silver, and false otherwise.
 */
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Commands
{
    public class CheckIfAppRatingShouldBeShownOnFormationChange : CheckIfAppRatingShouldBeShown
    {
        [Inject]
        public IFormationChanges FormationChanges { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        public override bool ShouldAppRatingBeShown()
        {
            var subbedInPlayerIds = FormationChanges.GetSubbedInPlayersPositions();

            // An empty list means no player was subbed in, so no rating prompt is shown.
            if (subbedInPlayerIds.Count == 0)
            {
                return false;
            }

            for (int i = 0, count = subbedInPlayerIds.Count; i < count; i++)
            {
                var player = UserTeam.PlayerByID(subbedInPlayerIds[i]);
                var quality = UserTeam.GetQualityForLevel(player.rawLevel);
                if (quality == PlayerQuality.Gold || quality == PlayerQuality.Silver)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
