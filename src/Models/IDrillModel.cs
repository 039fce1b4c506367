/*
 * Maps each pair of drill type and player type to a stat XP gain, and lists which player types a
 * drill affects.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models {
    public interface IDrillModel {
        StatXpGain GetXpForPlayerAndDrill(PlayerTypes player, DrillType drill);
        List<PlayerTypes> GetAffectedPlayersForDrill(DrillType drill);

        void AddXpForDrillAndPlayer(StatXpGain xp, DrillType drill, PlayerTypes player);
    }
}
