/*
 * Estimates home possession as the share of recent events credited to the home team, using a
 * rolling window of team flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI.Matches.PostMatch
{
    using Game;
    
    public class GameStatPosessionPercentage : GameStat
    {
        private const int MAX_HISTORY = 100;
        private List<bool> _history = new List<bool>();

        public override void Setup(string stat)
        {
            base.Setup(stat);
            _history = new List<bool>();
            // Seeded with one home entry, so the first percentage never divides by zero.
            _history.Add(true);
        }

        public override void UpdateStats(GameEvent gameEvent)
        {
            base.UpdateStats(gameEvent);
            // Trimming happens before adding, so the window holds up to MAX_HISTORY + 1 = 101
            // entries.
            if (_history.Count > MAX_HISTORY)
            {
                _history.RemoveAt(0);
            }

            _history.Add(gameEvent.IsHomeTeam);

            int homeCount = 0;
            int awayCount = 0;
            foreach (var isHomeTeam in _history)
            {
                if (isHomeTeam)
                {
                    homeCount++;
                } else {
                    awayCount ++;
                }
            }

            int homePercentage = Mathf.CeilToInt(100.0f * homeCount / (homeCount + awayCount));
            
            // Away gets 100 minus home. For example, 3 home entries out of 4 give 75 and 25.
            UpdateStats(homePercentage, MAX_HISTORY - homePercentage, true);
        }

    }
}
