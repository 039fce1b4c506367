/*
 * Fills one player row in the post-match list with the last name, localized age, localized
 * position name and position colour. When no player data is given, it shows "N/A" and white
 * instead. The mediator sets infoIcon and levelRatingBar directly, which is why they are public.
 */
using UnityEngine;
using TMPro;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Localization;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.UI
{
	public class PostMatchPlayerStatsCell : MonoBehaviour
	{
		public PlayerLevelRatingBar levelRatingBar;

		[Header("labels"), SerializeField] TextMeshProUGUI playerName = null;
		[SerializeField] TextMeshProUGUI positionLabel = null;
		[SerializeField] TextMeshProUGUI playerAgeLabel = null;

		[Header("images")] public Image infoIcon = null;

		[SerializeField] Image positionIcon = null;

		public void UpdateWithPlayer(TeamPlayerData player)
		{
			playerName.text = (player == null) ? "N/A" : player.lastName;
			playerAgeLabel.text = (player == null) ? "N/A" : this.GetService<ILocalizationService>().GetText("player_age", player.ageData.age);
			positionLabel.text = (player == null) ? "N/A" : this.GetService<ILocalizationHelper>().GetPlayerTypeName(player.position, true);
			// Looks up the colour by the player's position key; a position missing from
			// ColorForType would throw.
			positionIcon.color = (player == null) ? Color.white : Constants.ColorForType[player.position];
		}
	}
}
