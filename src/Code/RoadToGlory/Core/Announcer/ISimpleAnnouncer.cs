using System.Collections.Generic;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Announcer
{
    public interface ISimpleAnnouncer
    {
        void Setup(List<GameEvent> allGameEvents, Team home, Team away, TacticsType homeTacticsType, TacticsType awayTacticsType);

        List<SimCommentary> GetCommentaryForTickId(int tickId);
    }
}
