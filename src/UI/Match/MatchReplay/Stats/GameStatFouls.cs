/*
 * Counts fouls for each team from game events, and refreshes the animated bars after every event,
 * not only after fouls.
 */
using Alsanor.RoadToGlory.Game;

namespace Alsanor.RoadToGlory.UI.Matches.PostMatch
{
    public class GameStatFouls : GameStat
    {
        public override void UpdateStats(GameEvent gameEvent)
        {
            base.UpdateStats(gameEvent);

            if (gameEvent.GameEventType == GameEventType.Foul)
            {
                IncrementCounters(gameEvent.IsHomeTeam);
            }

            UpdateStats(_homeCounter, _awayCounter, true);
        }
    }
}
