/*
 * Sets and reads the StatLevelMultiplier for each player type.
 */
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models {
    public interface IStatLevelModel {
        void SetLevelMultiplierForPlayerType(StatLevelMultiplier multiplier, PlayerTypes type);

        StatLevelMultiplier GetLevelMultiplierForPlayerType(PlayerTypes type);
    }
}
