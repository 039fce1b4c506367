using TMPro;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI.Simulation.Score
{
    public class ScoreView : MediatorView
    {
        public TextMeshProUGUI HomeScore;
        public TextMeshProUGUI AwayScore;
    }
}
