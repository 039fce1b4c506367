/*
 * Settable record of a league season's result: final position, promotion flag, rewards, and the
 * old and new league levels.
 */
namespace Alsanor.RoadToGlory.Models {
    public interface ILeagueProgression {
        int SeasonNumber { get; set; }
        int Position { get; set; }
        bool HasBeenPromoted { get; set; }
        RewardsVO Rewards { get; set; }

        int OldLeagueLevel { get; set; }
        int NewLeagueLevel { get; set; }
    }
}
