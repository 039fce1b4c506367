/*
 * Counts shot attempts for each team from game events, and refreshes the animated bars after every
 * event whether or not it was a shot.
 */
using Alsanor.RoadToGlory.Game;

namespace Alsanor.RoadToGlory.UI.Matches.PostMatch
{
    public class GameStatGoalAttempts : GameStat
    {        
        public override void UpdateStats(GameEvent gameEvent)
        {
            base.UpdateStats(gameEvent);
            if (gameEvent.GameEventType == GameEventType.ShootAttempt)
            {
                IncrementCounters(gameEvent.IsHomeTeam);
            }

            UpdateStats(_homeCounter, _awayCounter, true);
        }
    }
}
