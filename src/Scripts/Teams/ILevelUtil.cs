/*
 * Declares conversions between xp and level, plus queries that relate a TeamPlayerData to a
 * StatXpGain, such as level diffs, stat ups and training results.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Teams
{
    public interface ILevelUtil
    {
        TrainingResult 		GetTrainingResultFromXpGain	(TeamPlayerData player, StatXpGain xpGain);
        float 				RawLevelForPlayer(TeamPlayerData player);
        int 				CalculateLevelForXp(int xp);
        int 				CalculateXpForLevel(int level);
        float 				LevelDiffForTraining(TeamPlayerData player, StatXpGain xpGain);
        /// <summary>
        /// HasLevelUp and HasStatUp take two float levels, so the caller must compute both levels
        /// first.
        /// </summary>
        bool 				HasLevelUp(float oldLevel, float newLevel);
        bool 				HasStatUp(float oldLevel, float newLevel);
        List<StatsType> 	GetStatUpsFromTraining(TeamPlayerData player, StatXpGain xpGain);
        bool 				HasLevelUpFromTraining(TeamPlayerData player, StatXpGain xpGain);
        int 				GetDiffForXpGain(TeamPlayerData player, StatXpGain xpGain);
        /// <summary>
        /// Every other member here returns a value; this is the only void member.
        /// </summary>
        void				ApplyXpToPlayer(TeamPlayerData player, StatXpGain xpGain);
    }
}
