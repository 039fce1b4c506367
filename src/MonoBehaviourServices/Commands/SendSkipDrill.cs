/*
 * Spends tokens to skip the team's daily drill timer, using the base command's payload. Tokens
 * spent are tracked as the balance before sending minus the balance after the reply is parsed.
 * Both outcomes release the command.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Tracking;

namespace Alsanor.RoadToGlory.Commands {
	public class SendSkipDrill : PostCommand {
		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public IEconomyModel EconomyModel {
			get;
			set;
		}

		public override void Execute() {
			Retain ();
			string payload = CreatePayload ();
			var request = RequestFactory.PostToTeam ("skip_drill_timer", payload);
			var token = EconomyModel.token;
			Service.SendRequest (request, onComplete => {
				ParseResponse(onComplete.AsJson);
				Track(token);
				Release ();
			}, error => {
				Release ();
			});
		}

		private void Track(int tokensBefore) {
			TrackingService.TrackEvent ("tokens_spent", (tokensBefore - EconomyModel.token), "daily_drill_cooldown");
		}
	}
}
