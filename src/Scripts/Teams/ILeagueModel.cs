using System;
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Teams
{
    public interface ILeagueModel
    {
        event Action OnLeagueTableChanged;
        List<LeagueItem> LeagueTable { get; }

        void SetLeague(List<LeagueItem> leagueItems);

        //Current position in league
        int GetPositionInLeague();

        //Next matchday number
        int GetMatchDay();

        string GetLocalizedPositionInLeague();
        string GetLocalizedPositionInLeague(int position);

        //Total number of matches within a league
        int GetTotalLeagueMatchCount();
    }
}
