using Alsanor.RoadToGlory.Game;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.UI.Simulation.Score
{
    public class ScoreMediator : Mediator<ScoreView>
    {
        private int _homeGoals;
        private int _awayGoals;

        public void SetScore(int homeGoals, int awayGoals)
        {
            _homeGoals = homeGoals;
            _awayGoals = awayGoals;
            view.HomeScore.text = _homeGoals.ToString();
            view.AwayScore.text = _awayGoals.ToString();
        }

        public void ProcessGameEvent(GameEvent gameEvent)
        {
            if (gameEvent.GameEventType != GameEventType.Goal)
            {
                return;
            }
            if (gameEvent.IsHomeTeam)
            {
                SetScore(_homeGoals + 1, _awayGoals);
            }
            else
            {
                SetScore(_homeGoals, _awayGoals + 1);
            }
        }
    }
}
