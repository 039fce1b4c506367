/*
 * Heals an injured player with healing tokens, or opens a purchase prompt when the player cannot
 * afford it. Each token covers INJURY_TOKEN_INJURY_SKIPTIME_IN_DAYS of the injured value. On
 * success the tokens are spent, the injury is cleared, the team update is dispatched and state is
 * persisted. A success modal is then shown, with OnSuccess and Release running after it closes.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using System;
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Models;
	using UnityEngine;
	using Alsanor.RoadToGlory.Tracking;
	using Alsanor.RoadToGlory.Util;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.View;
	using Alsanor.RoadToGlory.Localization;
	using Alsanor.RoadToGlory.LocalStorage;
	using Alsanor.RoadToGlory.Economy;

	public class TryHealInjuredPlayerLocal : Command
	{
		[Inject] public IEconomyModel EconomyModel { get; set; }
		[Inject] public IUserTeam UserTeam { get; set; }
		[Inject] public ITimeUtil TimeUtil { get; set; }
		[Inject] public ILocalStorage LocalStorage { get; set; }
		[Inject] public ILocalizationService LocalizationService { get; set; }
		[Inject] public IViewManager ViewManager { get; set; }
		[Inject] public IPromptUtil PromptUtil { get; set; }

		[Inject] public TeamPlayerData Player { get; set; }
		[Inject] public Action OnSuccess { get; set; }

		public override void Execute ()
		{
			// Affordability check: with two tokens each covering three days, an injured value of
			// up to 6 passes, while 7 shows the prompt and returns without changing anything.
			if (EconomyModel.healingTokens * Constants.INJURY_TOKEN_INJURY_SKIPTIME_IN_DAYS < Player.injured) {
				PromptUtil.ShowPurchasePrompt (EconomyType.healing_tokens,
					InsufficientFundsType.heal_player);
								
				return;	
			}

			// The charge is the injured value divided by the days one token covers, rounded up
			// with Math.Ceiling and cast to int.
			EconomyModel.healingTokens -= (int)Math.Ceiling(Player.injured / Constants.INJURY_TOKEN_INJURY_SKIPTIME_IN_DAYS);

			Player.injured = 0;

			UserTeam.DispatchTeamUpdated();

			LocalStorage.PersistGamestate ();

			Retain();

			ViewManager.OpenView (ViewType.modal_success, LocalizationService.GetText("squad_recover_recovered_player"), delegate (object success) {

				if (OnSuccess != null) {
					OnSuccess();
				}
				Release();
			});

		}
	}
}
