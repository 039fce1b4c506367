using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Teams
{
    public class LevelUtil : ILevelUtil
    {
        private const int MaxLevel = 999;

        private static readonly StatsType[] AllStats = (StatsType[])Enum.GetValues(typeof(StatsType));

        [Inject]
        public IStatLevelModel StatLevelModel { get; set; }

        public static int XpForLevel(int level)
        {
            if (level <= 1)
            {
                return 0;
            }
            long steps = level - 1;
            return (int)Math.Min(int.MaxValue, steps * Constants.XP_GROWTH_BASE + Constants.XP_GROWTH_DELTA * steps * (steps - 1) / 2);
        }

        public static int LevelForXp(int xp)
        {
            int level = 1;
            while (level < MaxLevel && XpForLevel(level + 1) <= xp)
            {
                level++;
            }
            return level;
        }

        public int CalculateLevelForXp(int xp)
        {
            return LevelForXp(xp);
        }

        public int CalculateXpForLevel(int level)
        {
            return XpForLevel(level);
        }

        public float RawLevelForPlayer(TeamPlayerData player)
        {
            return WeightedLevel(player, s => player.GetStat(s).exactLevel);
        }

        public TrainingResult GetTrainingResultFromXpGain(TeamPlayerData player, StatXpGain xpGain)
        {
            return new TrainingResult
            {
                passing = Trained(player, StatsType.Pass, xpGain),
                intercepting = Trained(player, StatsType.Intercept, xpGain),
                control = Trained(player, StatsType.Control, xpGain),
                tackling = Trained(player, StatsType.Tackling, xpGain),
                scoring = Trained(player, StatsType.Scoring, xpGain),
                blocking = Trained(player, StatsType.Blocking, xpGain),
                rawLevel = player.rawLevel + LevelDiffForTraining(player, xpGain)
            };
        }

        public float LevelDiffForTraining(TeamPlayerData player, StatXpGain xpGain)
        {
            return WeightedLevel(player, s => Trained(player, s, xpGain).exactLevel) - RawLevelForPlayer(player);
        }

        public bool HasLevelUp(float oldLevel, float newLevel)
        {
            return Math.Floor(newLevel) > Math.Floor(oldLevel);
        }

        public bool HasStatUp(float oldLevel, float newLevel)
        {
            return Math.Floor(newLevel) > Math.Floor(oldLevel);
        }

        public List<StatsType> GetStatUpsFromTraining(TeamPlayerData player, StatXpGain xpGain)
        {
            var result = new List<StatsType>();
            foreach (var stat in AllStats)
            {
                if (HasStatUp(player.GetStat(stat).level, Trained(player, stat, xpGain).level))
                {
                    result.Add(stat);
                }
            }
            return result;
        }

        public bool HasLevelUpFromTraining(TeamPlayerData player, StatXpGain xpGain)
        {
            return HasLevelUp(player.rawLevel, player.rawLevel + LevelDiffForTraining(player, xpGain));
        }

        public int GetDiffForXpGain(TeamPlayerData player, StatXpGain xpGain)
        {
            if (player == null)
            {
                return 0;
            }
            int sum = 0;
            foreach (var stat in AllStats)
            {
                sum += EffectiveXp(player, xpGain.ForStat(stat));
            }
            return sum;
        }

        public void ApplyXpToPlayer(TeamPlayerData player, StatXpGain xpGain)
        {
            float diff = LevelDiffForTraining(player, xpGain);
            foreach (var stat in AllStats)
            {
                player.GetStat(stat).xp += EffectiveXp(player, xpGain.ForStat(stat));
            }
            player.rawLevel += diff;

            var ability = player.specialAbility;
            ability.currentXP += EffectiveXp(player, xpGain.specialXP);
            if (ability.requiredXP > 0 && ability.currentXP > ability.requiredXP)
            {
                ability.currentXP = ability.requiredXP;
            }
            player.condition = Math.Max(0f, Math.Min(Constants.PLAYER_MAX_CONDITION, player.condition - xpGain.condition));
        }

        private PlayerStat Trained(TeamPlayerData player, StatsType stat, StatXpGain xpGain)
        {
            return new PlayerStat(player.GetStat(stat).xp + EffectiveXp(player, xpGain.ForStat(stat)));
        }

        private int EffectiveXp(TeamPlayerData player, int xp)
        {
            int yearsOver18 = Math.Max(0, player.ageData.age - 18);
            float factor = Math.Max(0f, 1f - Constants.XP_REDUCTION_PER_AGE_OVER18 * yearsOver18 / 100f);
            return (int)Math.Round(xp * factor);
        }

        private float WeightedLevel(TeamPlayerData player, Func<StatsType, float> levelOf)
        {
            var m = StatLevelModel != null ? StatLevelModel.GetLevelMultiplierForPlayerType(player.position) : new StatLevelMultiplier();
            float total = m.pass + m.interception + m.control + m.tackling + m.scoring + m.blocking;
            if (total <= 0f)
            {
                float sum = 0f;
                foreach (var stat in AllStats)
                {
                    sum += levelOf(stat);
                }
                return sum / AllStats.Length;
            }
            return (m.pass * levelOf(StatsType.Pass) + m.interception * levelOf(StatsType.Intercept)
                + m.control * levelOf(StatsType.Control) + m.tackling * levelOf(StatsType.Tackling)
                + m.scoring * levelOf(StatsType.Scoring) + m.blocking * levelOf(StatsType.Blocking)) / total;
        }
    }
}
