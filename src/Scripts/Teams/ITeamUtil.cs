/*
 * Declares float aggregates over lists of TeamPlayerData or PlayerVO, a parameterless variant that
 * takes no list, and a sort keyed by CardType.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Teams
{
	public interface ITeamUtil
	{
        IList<TeamPlayerData> SortTeamByCard (CardType card);
        float RoundedLevelForTeam(IList<TeamPlayerData> team);
        float AverageAgeForTeam(IList<TeamPlayerData> team);
        float RoundedLevelForTeam(IList<PlayerVO> team);
        float RoundedLevelForMyTeam();
    }
}
