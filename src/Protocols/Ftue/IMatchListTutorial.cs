using System.Collections.Generic;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.Ftue
{
    public interface IMatchListTutorial
    {
        void ShowTutorial(List<MatchListTableCell> matchListCells, List<MatchListSeperator> seperatorCells);
    }
}
