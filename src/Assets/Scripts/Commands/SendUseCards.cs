/*
 * Applies a list of training cards to one player by posting the player ID and the card names to
 * the team card drill endpoint. On success the reply is parsed and a localized success modal
 * opens, and the command is released once that modal returns. An error fails the command.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.View;
using LitJson;

namespace Alsanor.RoadToGlory.Commands {
	public class SendUseCards : PostCommand {
		[Inject]
		public TeamPlayerData TeamPlayerData { get; set; }

		[Inject]
		public List<CardType> Cards { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		[Inject]
		public ILocalizationService Localization { get; set; }

		public override void Execute() {
			Retain ();

			string payload = CreatePayload ();
			var request = RequestFactory.PostToTeam ("card_drill", payload);
			Service.SendRequest (request, onComplete => {
				ParseResponse(onComplete.AsJson);
				ViewManager.OpenView(ViewType.modal_success, Localization.GetText("player_training_cards_applied"), result => {
					Release ();
				});
			}, error => {
				Fail ();
			});
		}

		protected override string CreatePayload () {
			JsonData payload = new JsonData ();

			payload ["player_id"] = TeamPlayerData.ID;

			JsonData cards_payload = new JsonData();
			cards_payload.SetJsonType (JsonType.Array);
			// Cards are sent by enum name in list order, and duplicates are kept: two entries of
			// the same card type become two identical strings in the array.
			foreach(CardType card in Cards) {
				cards_payload.Add(card.ToString());
			}
			payload ["cards"] = cards_payload;

			
			return payload.ToJson ();
		}
	}
}
