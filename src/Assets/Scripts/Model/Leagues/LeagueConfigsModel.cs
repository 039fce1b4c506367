/*
 * Registry of LeagueConfig values by league level, filled through AddConfig. It is read either for
 * an explicit level or for the user's current level taken from the user controller. Adding the
 * same level twice keeps the later config, and asking for a level that was never added throws.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Models
{
    public class LeagueConfigsModel : ILeagueConfigsModel
    {
        [Inject]
        public FatalErrorSignal FatalErrorSignal { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        private readonly Dictionary<int, LeagueConfig> _leagueConfigs = new Dictionary<int, LeagueConfig>(); 

        public void AddConfig(int leagueLevel, LeagueConfig config)
        {
            _leagueConfigs[leagueLevel] = config;
        }

        public LeagueConfig GetConfigForCurrentLeague()
        {
            return GetConfigForLevel(UserController.LeagueLevel);
        }

        public LeagueConfig GetConfigForLevel(int leagueLevel)
        {
            LeagueConfig config;
            if (!_leagueConfigs.TryGetValue(leagueLevel, out config))
            {
                throw new Exception("Missing LeagueConfig for level: " + leagueLevel);
            }

            return config;
        }
    }

    /// <summary>
    /// Per-level tuning values: coin and XP scaling, gold and silver level numbers, and multipliers
    /// per competition type.
    /// </summary>
    public class LeagueConfig
    {
            public float CoinScale { get; set; }
            public float XpMultiplier { get; set; }
            public int GoldLevel { get; set; }
            public int SilverLevel { get; set; }
            public Dictionary<CompetitionType, int> ConditionMultipliers { get; set; }

    }
}
