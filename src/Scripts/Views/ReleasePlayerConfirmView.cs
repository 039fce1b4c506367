/*
 * Fills the release confirmation popup's labels from the localization service and switches between
 * a coin-gain state and an error state. Both states share the title and button labels set by
 * SetupCommonLabels.
 */
using UnityEngine.UI;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.Mediators
{
	using TMPro;

	public class ReleasePlayerConfirmView : PopupView
	{
		public Button ReleaseButton;

		public TextMeshProUGUI Title;
		public TextMeshProUGUI Description;
		public TextMeshProUGUI CoinGainText;
		public TextMeshProUGUI WarningText;
		public TextMeshProUGUI Cancel;
		public TextMeshProUGUI Release;

		public void OnValidate()
		{
		}

		private void SetupCommonLabels()
		{
			Title.text = this.GetService<ILocalizationService>().GetText("release_player_popup_header");
			Cancel.text = this.GetService<ILocalizationService>().GetText("release_player_popup_cancel");
			Release.text = this.GetService<ILocalizationService>().GetText("release_player_popup_confirm");
		}

		public void ShowPotentialCoinGain(ReleasePlayerConfirmPayload releasePlayerConfirmPayload)
		{
			SetupCommonLabels();

			Description.text = this.GetService<ILocalizationService>().GetText("release_player_popup_description");
			// The warning's parent container is shown only for a player in the active team.
			WarningText.transform.parent.gameObject.SetActive(releasePlayerConfirmPayload.IsInActiveTeam);

			if (releasePlayerConfirmPayload.IsInActiveTeam) {
				WarningText.text = this.GetService<ILocalizationService>().GetText("release_player_popup_active_player");	
			}
			
			CoinGainText.transform.parent.gameObject.SetActive(true);
			// N0 formats with group separators and no decimals in the current culture; for
			// example, 12500 shows as 12,500 in an English culture.
			CoinGainText.text = releasePlayerConfirmPayload.CoinCost.ToString("N0");
			ReleaseButton.interactable = true;
		}

		public void ShowError()
		{
			SetupCommonLabels();
			
			// Inserts Constants.TEAM_MINIMUM_PLAYERS into the localized text; the coin container
			// is then hidden and the release button disabled.
			Description.text = Description.text = 
				string.Format(this.GetService<ILocalizationService>().GetText("release_player_popup_too_few_players"), Constants.TEAM_MINIMUM_PLAYERS);
			CoinGainText.transform.parent.gameObject.SetActive(false);
			ReleaseButton.interactable = false;
		}
	}
}
