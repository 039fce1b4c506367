using System;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Teams
{
    public class TeamPlayerData : IPlayerData
    {
        public string ID { get; set; }

        public string firstName { get; set; }

        public string lastName { get; set; }

        public string country { get; set; }

        public string fullName
        {
            get { return (firstName + " " + lastName).Trim(); }
        }

        public int number { get; set; }

        public PlayerTypes position { get; set; }

        public float rawLevel { get; set; }

        public float roundedLevel
        {
            get { return (float)Math.Floor(rawLevel); }
        }

        public AgeConfig ageData { get; set; } = new AgeConfig(18);

        public float condition { get; set; } = 100f;

        public int injured { get; set; }

        public long injuryTimestamp { get; set; }

        public bool IsInjured
        {
            get { return injured > 0; }
        }

        public int redCards { get; set; }

        public DateTime nextCardTraining { get; set; }

        public PlayerStat passing { get; set; } = new PlayerStat();

        public PlayerStat intercepting { get; set; } = new PlayerStat();

        public PlayerStat control { get; set; } = new PlayerStat();

        public PlayerStat tackling { get; set; } = new PlayerStat();

        public PlayerStat scoring { get; set; } = new PlayerStat();

        public PlayerStat blocking { get; set; } = new PlayerStat();

        public SpecialPlayerAbility specialAbility { get; set; } = new SpecialPlayerAbility();

        public string TrackingInfo
        {
            get { return position + "_" + Math.Floor(rawLevel * 10f) / 10f + "_" + ageData.age; }
        }

        public PlayerStat GetStat(StatsType type)
        {
            switch (type)
            {
                case StatsType.Pass: return passing;
                case StatsType.Intercept: return intercepting;
                case StatsType.Scoring: return scoring;
                case StatsType.Blocking: return blocking;
                case StatsType.Control: return control;
                default: return tackling;
            }
        }

        public override string ToString()
        {
            return string.Format("[TeamPlayerData: ID={0}, name={1}, position={2}, level={3}]", ID, fullName, position, rawLevel);
        }
    }
}
