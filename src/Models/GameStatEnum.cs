/*
 * Keys for per-match statistics. IStatsParser returns a dictionary from these keys to integer
 * values.
 */
namespace Alsanor.RoadToGlory.Models {
    public enum GameStatEnum {
        possession,
        corners,
        attempts,
        attempts_on_target,
        fouls,
        tackles,
        passes_completed,
        interceptions,
        blocks
    }
}
