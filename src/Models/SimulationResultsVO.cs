using System.Collections.Generic;
using Alsanor.RoadToGlory.Game;

namespace Alsanor.RoadToGlory.Models
{
    public class SimulationResultsVO
    {
        public SimulationResultVO home { get; set; } = new SimulationResultVO();

        public SimulationResultVO away { get; set; } = new SimulationResultVO();

        public List<GameEvent> history { get; set; } = new List<GameEvent>();
    }
}
