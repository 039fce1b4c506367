using System.Collections.Generic;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Announcer
{
    public interface ISummaryFactory
    {
        Dictionary<int, IPositionSummary> GenerateSummaries(List<GameEvent> allGameEvents, Team home, Team away, TacticsType homeTacticsType, TacticsType awayTacticsType);
    }
}
