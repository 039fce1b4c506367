/*
 * Holds the available tactics and the selected one, which is chosen by TacticsType, and looks up
 * any tactic by type.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Models {
    public interface ITacticsModel {
        void SetSelectedTacticByType(TacticsType type);
        TacticsType SelectedTacticsType { get; }
        Tactic SelectedTactic { get; }

        void SetAvailableTactics(List<Tactic> tactics);

        Tactic GetTacticByType(TacticsType type);
    }
}
