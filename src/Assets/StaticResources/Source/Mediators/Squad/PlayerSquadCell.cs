/*
 * Fills one squad-list row from a TeamPlayerData: surname, age and position go into text labels,
 * and the position icon is tinted with the colour that Constants.ColorForType gives for that
 * position.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
	public class PlayerSquadCell : MonoBehaviour
	{
		public TMPro.TextMeshProUGUI playerName;

		public TMPro.TextMeshProUGUI age;

		public TMPro.TextMeshProUGUI position;

		public Image positionIcon;

		public RatingQualityView starIcon;

		public void SetupWithPlayerData(TeamPlayerData player)
		{
			playerName.text = player.lastName;
			age.text = player.ageData.age.ToString();
			position.text = player.position.ToString();
			positionIcon.color = Constants.ColorForType[player.position];
		}
	}
}
