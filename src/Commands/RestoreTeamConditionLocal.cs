/*
 * Rests the whole active squad. It charges the number of resting tokens the condition utility
 * computes for those players, and tops up each player's predicted next-match condition to the
 * maximum. It then persists and announces the team change, shows a success modal, and stays
 * retained until that modal closes.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using System;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.Util;
	using Alsanor.RoadToGlory.Parser;
	using System.Collections.Generic;
	using Alsanor.RoadToGlory.View;
	using Alsanor.RoadToGlory.Localization;
	using Alsanor.RoadToGlory.LocalStorage;

	public class RestoreTeamConditionLocal : Command
	{
		[Inject] public IEconomyModel EconomyModel { get; set; }
		[Inject] public IUserTeam UserTeam { get; set; }
		[Inject] public IConditionUtil ConditionUtil { get; set; }
		[Inject] public ILocalStorage Storage { get; set; }
		[Inject] public IViewManager ViewManager { get; set; }
		[Inject] public ILocalizationService LocalizationService { get; set; }
		[Inject] public Action OnSuccess { get; set; }

		public override void Execute ()
		{
			IList<TeamPlayerData> playerData = UserTeam.ActivePlayerData ();

			EconomyModel.restingTokens -= ConditionUtil.RequiredNumberOfConditionPacksForTeam(playerData);

			foreach (TeamPlayerData player in playerData) {
				// Adds the gap between the maximum and the predicted condition; if the maximum
				// were 100 and the prediction 70, condition rises by 30, so the prediction lands
				// exactly on the maximum.
				player.condition += Constants.PLAYER_MAX_CONDITION - ConditionUtil.PredictConditionForNextMatch(player);
			}

			Storage.PersistGamestate ();

			UserTeam.DispatchTeamUpdated();

			Retain();

			// OnSuccess, if present, runs only after the user closes the modal, followed by
			// Release, which ends the retained command.
			ViewManager.OpenView (ViewType.modal_success, LocalizationService.GetText("team_rested"), delegate (object success) {

				if (OnSuccess != null) {
					OnSuccess();
				}
				Release();
			});

		}
	}
}
