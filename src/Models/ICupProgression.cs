/*
 * Settable record of a cup season's outcome: season number, exit stage, win flag and rewards.
 */
namespace Alsanor.RoadToGlory.Models {
    public interface ICupProgression
    {
        int SeasonNumber { get; set; }
        int ExitStage { get; set; }
        bool HasWonTheCup { get; set; }
        RewardsVO Rewards { get; set; }
    }
}
