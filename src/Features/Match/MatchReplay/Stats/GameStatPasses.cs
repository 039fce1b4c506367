/*
 * Shows each team's pass completion rate as a percentage. Pass attempts go into this class's own
 * totals, and completed passes into the base counters. Each completion or interception recomputes
 * both rates, rounds them up and pushes them to the bars.
 */
using System;
using Alsanor.RoadToGlory.Game;

namespace Alsanor.RoadToGlory.UI.Matches.PostMatch
{
    public class GameStatPasses : GameStat
    {
        /// <summary>
        /// Attempt totals are floats so the percentage division below is done in floating point.
        /// </summary>
        private float _homeTotalPassAttempts;
        private float _awayTotalPassAttempts;
        
        public override void Setup(string stat)
        {
            base.Setup(stat);
            // Attempt totals reset only here, after the base Setup clears the counters.
            _homeTotalPassAttempts = 0;
            _awayTotalPassAttempts = 0;
        }

        public override void UpdateStats(GameEvent gameEvent)
        {
            base.UpdateStats(gameEvent);
            if (gameEvent.GameEventType == GameEventType.PassAttempt)
            {
                if (gameEvent.IsHomeTeam)
                {
                    _homeTotalPassAttempts ++;
                }
                else
                {
                    _awayTotalPassAttempts ++;
                }
            }

            if (gameEvent.GameEventType == GameEventType.PassCompleted 
                || gameEvent.GameEventType == GameEventType.Intercept)
            {
                // An interception adds no completion but still refreshes both rates.
                if (gameEvent.GameEventType == GameEventType.PassCompleted)
                {
                    IncrementCounters(gameEvent.IsHomeTeam);
                }

                // For example, 2 completions from 3 attempts gives 66.67, which rounds up to 67. A
                // team with no attempts shows 0.
                var homePassSuccess =
                    _homeTotalPassAttempts != 0 ? (int)Math.Ceiling(100f * _homeCounter / _homeTotalPassAttempts) : 0;

                var awayPassSuccess =
                    _awayTotalPassAttempts != 0 ? (int) Math.Ceiling(100f * _awayCounter / _awayTotalPassAttempts) : 0;
                
                // The bars then compare the two rates. For example, 67 and 50 give a full home bar
                // and about 0.75 for away.
                UpdateStats(homePassSuccess, awayPassSuccess, true);
            }
        }
    }
}
