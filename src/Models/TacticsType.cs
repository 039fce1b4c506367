/*
 * Tactic kinds with none as the zero default, used to select tactics in ITacticsModel.
 */
namespace Alsanor.RoadToGlory.Models {
    public enum TacticsType {
        none,
        highpressing,
        possession,
        counter,
        wing,
        crowd,
        balanced
    }
}
