using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.View
{
    public class LeagueTableCell : MonoBehaviour
    {
        public TextMeshProUGUI PositionLabel;
        public Image TeamLogo;
        public TextMeshProUGUI TeamNameLabel;
        public TextMeshProUGUI PlayedLabel;
        public TextMeshProUGUI GoalsLabel;
        public TextMeshProUGUI PointsLabel;
        public GameObject OwnTeamMarker;

        public void Setup(LeagueItem item)
        {
            PositionLabel.text = item.position.ToString();
            TeamLogo.sprite = item.TeamLogo;
            TeamNameLabel.text = item.teamName;
            PlayedLabel.text = item.matchesPlayed.ToString();
            GoalsLabel.text = item.goalsScored + ":" + item.goalsConceded;
            PointsLabel.text = item.points.ToString();
            OwnTeamMarker.SetActive(item.isOwnTeam);
        }
    }
}
