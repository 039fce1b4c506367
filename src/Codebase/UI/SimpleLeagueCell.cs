using Alsanor.RoadToGlory.Teams;
using TMPro;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
    public class SimpleLeagueCell : MonoBehaviour
    {
        public TextMeshProUGUI PositionLabel;

        public TextMeshProUGUI TeamNameLabel;

        public TextMeshProUGUI PointsLabel;

        public void Setup(LeagueItem item)
        {
            PositionLabel.text = item.position.ToString();
            TeamNameLabel.text = item.teamName;
            PointsLabel.text = item.points.ToString();
        }
    }
}
