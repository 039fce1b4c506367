using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.UI.Matches.PostMatch;

namespace Alsanor.RoadToGlory.UI.Simulation.MatchStats
{
    public class MatchStatsView : MediatorView
    {
        public GameStatPosessionPercentage Possession;
        public GameStatGoalAttempts GoalAttempts;
        public GameStatCorners Corners;
        public GameStatFouls Fouls;
        public GameStatPasses Passes;
    }
}
