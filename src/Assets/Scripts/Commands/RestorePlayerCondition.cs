/*
 * Spends one condition pack on the injected player through the backend, then applies the returned
 * game state, records a tracking event and calls the optional success callback. The command stays
 * retained from Execute until one of the two handlers runs. Both handlers release it, so an error
 * is logged but does not fail the command.
 */
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;
using System;
using LitJson;

namespace Alsanor.RoadToGlory.Commands {
	public class RestorePlayerCondition : PostCommand {
		[Inject]
		public Action OnSuccess {
			get;
			set;
		}

		[Inject]
		public TeamPlayerData Player {
			get;
			set;
		}

		[Inject]
		public ITrackingService TrackingService {
			get;
			set;
		}

		public override void Execute () {
			Retain ();

			JsonData payload = new JsonData ();
			payload ["player_id"] = Player.ID;
			// The request always asks for one pack, which matches the count of 1 in the tracking
			// event in Track.
			payload ["amount"] = 1;
			BackendRequest request = RequestFactory.ApplyConditionPacksToPlayer (payload.ToJson());
			Service.SendRequest (request, OnCompleteHandler, OnErrorHandler);
		}

		private void OnCompleteHandler(IBackendResponse response) {
			GameStateParser.Parse (response.AsJson);
			Track ();
			if (OnSuccess != null) {
				OnSuccess ();
			}
			Release ();
		}

		private void OnErrorHandler(BackendException error) {
			Debug.LogError (error);
			Release ();
		}

		private void Track() {
			TrackingService.TrackEvent ("condition_spent", 1, "rest_player", Player.TrackingInfo);
		}
	}
}
