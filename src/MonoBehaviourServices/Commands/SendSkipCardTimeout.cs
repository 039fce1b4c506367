/*
 * Spends tokens to skip one player's card drill timer by posting the player ID to the player
 * endpoint. The token balance is read before sending and again after the reply is parsed, and the
 * difference is tracked as tokens spent. For example, 50 before and 40 after tracks 10. Both
 * success and error release the command.
 */
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Tracking;
using LitJson;

namespace Alsanor.RoadToGlory.Commands {
	public class SendSkipCardTimeout : PostCommand {

		[Inject]
		public TeamPlayerData Player { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public IEconomyModel EconomyModel { get; set; }

		public override void Execute() {
			Retain ();

			string payload = CreatePayload();
			var request = RequestFactory.PostToPlayer ("skip_card_drill_timer", payload);
			var tokensBefore = EconomyModel.token;
			Service.SendRequest (request, onComplete =>{
				ParseResponse(onComplete.AsJson);
				Track(tokensBefore);
				Release ();
			}, error => {
				Release ();
			});
		}

		private void Track(int tokensBefore) {
			TrackingService.TrackEvent ("tokens_spent", (tokensBefore - EconomyModel.token), "card_training_cooldown", Player.TrackingInfo);
		}

		protected override string CreatePayload () {
			var playerToUpdateData = new JsonData();

			playerToUpdateData ["player_id"] = Player.ID;
			return playerToUpdateData.ToJson ();
		}
	}
}
