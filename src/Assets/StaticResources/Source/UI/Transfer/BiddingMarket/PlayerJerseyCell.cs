/*
 * Holds the widgets of one jersey tile. SetSpecialAbilityIcon shows the ability area only when a
 * sprite is given. ShowBackground shows exactly one of the dark and light backgrounds and sets the
 * name colour to contrast with it: black on light, white on dark.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using UnityEngine;
using UnityEngine.UI;

namespace Alsanor.RoadToGlory.UI
{
	public class PlayerJerseyCell : MonoBehaviour
	{
		public string PlayerID;

		public Image Jersey;

		public PlayerPosition PlayerPosition;

		public TMPro.TextMeshProUGUI PlayerName;

		public Image SpecialAbility;

		public RatingQualityView Rating;

		public GameObject SpecialAbilityContainer;

		public Image BackgroundImageDark;

		public Image BackgroundImageLight;

		public void SetSpecialAbilityIcon(Sprite icon)
		{
			SpecialAbilityContainer.SetActive(icon != null);
			SpecialAbility.sprite = icon;
		}

		public void ShowBackground(bool showLightBackground)
		{
			BackgroundImageDark.gameObject.SetActive(!showLightBackground);
			BackgroundImageLight.gameObject.SetActive(showLightBackground);
			PlayerName.color = ((!showLightBackground) ? Color.white : Color.black);
		}
	}
}
