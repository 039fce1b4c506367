/*
 * Posts the chosen drill by name to the team drill endpoint. On success it parses the reply,
 * tracks the drill with the injected player count and updates the usage statistics. The error path
 * only releases the command, with no tracking and no statistics update.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Model;
using Alsanor.RoadToGlory.Tracking;
using LitJson;

namespace Alsanor.RoadToGlory.Commands {
	public class SendUseDrill : PostCommand {
		[Inject]
		public DrillType drill { get; set; }

		/// <summary>
		/// Used only in the tracking event and not sent to the backend.
		/// </summary>
		[Inject]
		public int playerCount { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public IUsageStatistics UsageStatistics { get; set; }

		public override void Execute() {
			Retain ();
			string payload = CreatePayload ();
			var request = RequestFactory.PostToTeam ("drill", payload);
			Service.SendRequest (request, onComplete => {
				ParseResponse(onComplete.AsJson);
				SendTrackingData ();
				UsageStatistics.TeamDrillApplied();
				Release ();
			}, error => {
				Release ();
			});
		}

		protected override string CreatePayload() {
			var drillCooldownData = new JsonData();
			drillCooldownData ["drill_name"] = drill.ToString();

			return drillCooldownData.ToJson ();
		}

		private void SendTrackingData(){
			TrackingService.TrackEvent ("drill_apply", drill.ToString(), playerCount);
		}
	}
}
