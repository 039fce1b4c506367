/*
 * Runs the same auction-event fetch and parse as BaseGetAuctionEvents, but invokes the injected
 * OnSuccess callback once every event has been parsed and before releasing the command; on error
 * it fails without calling OnSuccess.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using System;
	using LitJson;
	using Alsanor.RoadToGlory.Net.Http;
	using Alsanor.RoadToGlory.Parser;
	using Alsanor.RoadToGlory.Transfer;

	public class GetAuctionEvents2 : BaseGetAuctionEvents
	{
		[Inject]
		public Action OnSuccess { get; set; }

		public override void Execute ()
		{
			if (UserController.IsFTUE ()) {
				return;
			}

			Retain ();

			var request = RequestFactory.GetAuctionEvents();

			Service.SendRequest(request, 
				response => {

					var events = response.AsJson.AsArray;

					foreach (JsonData even in events) {
						ParseEvent(even);
					}

					OnSuccess();

					Release();

				}, 
				error => {
					Fail();
				});
		}
	}
}
