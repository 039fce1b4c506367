/*
 * Render takes a MatchSchedule and a cell, while Refresh takes only the cell; both default
 * forceShowResult to false.
 */
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.UI
{
    public interface IMatchListTableCellRenderer
    {
        void Render(MatchSchedule matchSchedule, MatchListTableCell cell, bool forceShowResult = false);
        void Refresh(MatchListTableCell cell, bool forceShowResult = false);
    }
}
