/*
 * Fills a PlayerPremiumCell from a PremiumTransferMarketPlayer. Render must run first, because it
 * stores the cell that the special-ability methods later change. Besides the text, Render shows
 * the hired marker only for a Bought player. It also swaps the price for a "free" label while the
 * buy-player task is active.
 */
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Transfer;
using UnityEngine;

namespace Alsanor.RoadToGlory.UI
{
	public class PlayerPremiumCellRenderer : IPlayerPremiumCellRenderer
	{
		/// <summary>
		/// Set by Render. HideSpecialAbility and UpdateWithSpecialAbilityIcon fail with a null
		/// reference if they are called before any Render.
		/// </summary>
		private PlayerPremiumCell view;

		[Inject]
		public ITaskManager TaskManager { get; set; }

		[Inject]
		public ILocalizationService LocalizationService
		{
			get;
			set;
		}

		public void Render(PremiumTransferMarketPlayer transferMarketPlayer, PlayerPremiumCell view)
		{
			this.view = view;
			view.PlayerName.text = transferMarketPlayer.PlayerData.lastName;
			// Age is passed into a localized "player_age" template rather than printed as a bare
			// number.
			view.Age.text = LocalizationService.GetText("player_age", transferMarketPlayer.PlayerData.ageData.age);
			view.Position.text = transferMarketPlayer.PlayerData.position.ToString();
			view.Price.text = transferMarketPlayer.PriceInTokens.ToString();
			view.PositionIcon.color = Constants.ColorForType[transferMarketPlayer.PlayerData.position];
			view.Hired.gameObject.SetActive(transferMarketPlayer.Status == PremiumStatus.Bought);
			view.HiredLabel.text = LocalizationService.GetText("signed");
			view.FreeCostLabel.text = LocalizationService.GetText("premium_bidding_free_player");
			view.Price.text = transferMarketPlayer.PriceInTokens.ToString();
			UpdatePlayerCost();
		}

		public void HideSpecialAbility()
		{
			view.SpecialAbilityContainer.SetActive(false);
		}

		/// <summary>
		/// The container is shown even when icon is null, and the sprite assigned earlier is then
		/// left in place.
		/// </summary>
		public void UpdateWithSpecialAbilityIcon(Sprite icon)
		{
			view.SpecialAbilityContainer.SetActive(true);
			if (icon != null)
			{
				view.AbilityIcon.sprite = icon;
			}
		}

		/// <summary>
		/// While task_buy_player is active, exactly one of the two containers is shown: the free
		/// one. Otherwise only the price container is visible.
		/// </summary>
		private void UpdatePlayerCost()
		{
			bool flag = TaskManager.IsTaskActive(TaskType.task_buy_player);
			view.PriceContainer.gameObject.SetActive(!flag);
			view.FreeContainer.gameObject.SetActive(flag);
		}
	}
}
