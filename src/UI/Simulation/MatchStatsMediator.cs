using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Models;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.UI.Simulation.MatchStats
{
    public class MatchStatsMediator : Mediator<MatchStatsView>
    {
        public void Setup()
        {
            view.Possession.Setup(localization.GetText(GameStatEnum.possession.ToString()));
            view.GoalAttempts.Setup(localization.GetText(GameStatEnum.attempts.ToString()));
            view.Corners.Setup(localization.GetText(GameStatEnum.corners.ToString()));
            view.Fouls.Setup(localization.GetText(GameStatEnum.fouls.ToString()));
            view.Passes.Setup(localization.GetText(GameStatEnum.passes_completed.ToString()));
        }

        public void ProcessGameEvent(GameEvent gameEvent)
        {
            foreach (GameStat stat in new GameStat[] { view.Possession, view.GoalAttempts, view.Corners, view.Fouls, view.Passes })
            {
                stat.UpdateStats(gameEvent);
            }
        }
    }
}
