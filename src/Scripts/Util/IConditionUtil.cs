/*
 * Declares float condition predictions and usage for a player, given a target match or a
 * competition type and tempo intensity. It also declares an integer pack count for a whole team
 * list.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Util
{
    public interface IConditionUtil
    {
        float				PredictConditionForMatch(TeamPlayerData teamPlayerData, MatchSchedule target, MatchTempoIntensity tempoIntensityForCurrentGame);
        float				PredictConditionForNextMatch(TeamPlayerData teamPlayerData);
        float				CalculateConditionUse(TeamPlayerData player, CompetitionType competitionType, MatchTempoIntensity tempoIntensity);
        int 				RequiredNumberOfConditionPacksForTeam(IList<TeamPlayerData> team);
    }
}
