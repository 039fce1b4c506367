/*
 * Restores condition for the whole active team through the backend, then applies the returned game
 * state, tracks the number of packs spent and shows a localized success modal. The optional
 * success callback runs, and the command is released, only after that modal returns. An error
 * fails the command without opening any view.
 */
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Tracking;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Commands {
	public class RestoreTeamCondition : PostCommand {
		[Inject]
		public ITrackingService TrackingService {
			get;
			set;
		}

		[Inject]
		public IEconomyModel EconomyModel {
			get;
			set;
		}

		[Inject]
		public IConditionUtil ConditionUtil {
			get;
			set;
		}

		[Inject]
		public IUserTeam UserTeam {
			get;
			set;
		}

		[Inject]
		public IViewManager ViewManager {
			get;
			set;
		}

		[Inject]
		public ILocalizationService LocalizationService {
			get;
			set;
		}

		[Inject]
		public System.Action OnSuccess {
			get;
			set;
		}

		public override void Execute() {
			Retain ();
			var request = RequestFactory.RestoreTeamCondition ();
			// The cost is computed before the request. The tracked count therefore reflects the
			// active players as they were before GameStateParser applies the reply.
			int conditionPackCost = ConditionUtil.RequiredNumberOfConditionPacksForTeam (UserTeam.ActivePlayerData());
			
			Service.SendRequest (request, response => {
				GameStateParser.Parse(response.AsJson);
				Track(conditionPackCost);
				ViewManager.OpenView(ViewType.modal_success, LocalizationService.GetText("team_rested"), result => {
					if (OnSuccess != null) OnSuccess();
					Release ();
				});
			}, error => {
					Fail ();
			});
		}

		private void Track(int conditionPackCost) {
			TrackingService.TrackEvent ("condition_spent", conditionPackCost, "rest_team");
		}
	}
}
