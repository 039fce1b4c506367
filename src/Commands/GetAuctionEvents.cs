/*
 * Fetches auction events from the backend and applies each auction win or loss to the bidding
 * transfer market. Execute does nothing while the user is in FTUE. Otherwise it retains the
 * command while the request is in flight, passes every array element through ParseEvent and then
 * releases; an error fails the command instead. ParseEvent ignores other event types. It reuses
 * the market's entry for the player, matched by case-insensitive ID, or wraps the parsed player in
 * a new non-participating entry, then stamps event and auction IDs on it before making the win or
 * loss call.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using LitJson;
	using Alsanor.RoadToGlory.Net.Http;
	using System.Linq;
	using Alsanor.RoadToGlory.Parser;
	using Alsanor.RoadToGlory.Transfer;
	using Alsanor.RoadToGlory.User;

	/// <summary>
	/// Concrete command with no members of its own; all of its behaviour comes from
	/// BaseGetAuctionEvents.
	/// </summary>
	public class GetAuctionEvents : BaseGetAuctionEvents
	{

	}

	public class BaseGetAuctionEvents : strange.extensions.command.impl.Command
	{
		private const string EVENTKEY_AUCTIONWIN = "auction_win";
		private const string EVENTKEY_AUCTIONLOSS = "auction_loss";

		[Inject] public IBackendService Service { get; set; }
		[Inject] public IBackendRequestFactory RequestFactory { get; set; }
		[Inject] public IBiddingTransferMarket BiddingTransferMarket { get; set; }
		[Inject] public ITeamPlayerParser TeamPlayerParser { get; set; }
		[Inject] public IUserController UserController { get; set; }

		public override void Execute ()
		{
			if (UserController.IsFTUE ()) {
				return;
			}

			// Retain keeps the command alive until the asynchronous response arrives, so each
			// callback path must end it with Release or Fail.
			Retain ();

			var request = RequestFactory.GetAuctionEvents();

			Service.SendRequest(request, 
				response => {

					var events = response.AsJson.AsArray;

					foreach (JsonData even in events) {
						ParseEvent(even);
					}

					Release();

				}, 
				error => {
					Fail();
				});
		}

		private bool IsAuctionEvent (string type)
		{
            return type.EqualsIgnoreCase(EVENTKEY_AUCTIONWIN) || type.EqualsIgnoreCase(EVENTKEY_AUCTIONLOSS);
		}

		protected void ParseEvent (JsonData auctionEvent)
		{
			string type = auctionEvent.ParseString ("type");

			if (!IsAuctionEvent (type)) {
				return;
			}

			JsonData payload = auctionEvent.AsDictionary["payload"];
			JsonData playerJSON = payload.AsDictionary ["player"];
			var playerVo = TeamPlayerParser.ParsePlayer (playerJSON);
			playerVo.ID = playerJSON.ParseString ("id");

			// If the market already holds a player whose ID is "ab12" and the event names "AB12",
			// that existing entry is updated in place; otherwise a fresh entry built from the
			// parsed player is handed to the market call.
			var person = BiddingTransferMarket.Players.FirstOrDefault (x => x.PlayerData.ID.EqualsIgnoreCase(playerVo.ID)) ?? new BiddingTransferMarketPlayer (AuctionState.not_participating) {
				PlayerData = playerVo
			};

			person.EventId = auctionEvent.ParseString ("id");

			if (payload.AsDictionary.ContainsKey ("auction_id")) {
				person.AuctionId = payload.ParseString ("auction_id");
			}

			// A win passes the payload's claim_coins value, and a loss passes both reclaim_tokens
			// and claim_coins.
			switch (type) {
			case EVENTKEY_AUCTIONWIN:
				BiddingTransferMarket.SetAuctionWonForPlayer (person, payload.ParseInt32 ("claim_coins"));
				break;

			case EVENTKEY_AUCTIONLOSS:
				BiddingTransferMarket.SetAuctionLostForPlayer (person, payload.ParseInt32 ("reclaim_tokens"), payload.ParseInt32 ("claim_coins"));
				break;
			}
		}
	}
}
