/*
 * Stores special ability VOs and looks them up by player position or by a special type string.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models {
    public interface ISpecialAbilitiesModel {
        void AddSpecialDTOs(List<SpecialAbilityVO> abilities);
        List<SpecialAbilityVO> GetDtoForPosition(PlayerTypes type);
        SpecialAbilityVO GetDtoForSpecialType(string type);
    }
}
