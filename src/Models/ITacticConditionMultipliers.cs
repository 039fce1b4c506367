/*
 * Stores condition multipliers per tactic, keyed by grid position, and reads one for the currently
 * selected tactic.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Models {
    public interface ITacticConditionMultipliers {
        void AddConditionMultipliersForTactic(TacticsType tacticsType, Dictionary<GridPoint, float> multipliers);

        float GetConditionMultiplierForSelectedTactic(GridPoint position);
    }
}
