/*
 * Fills the premium transfer market model with the players offered by premium scouts. When
 * "premium_scouts" is present, the model's player list is cleared and rebuilt from the "players"
 * object, whose keys become the player IDs. Every player gets the same refresh time from
 * "expiry_timestamp". Without the key the existing list is left as it is.
 */
using LitJson;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Parser
{
	public class PremiumTransferMarketParser : IPremiumTransferMarketParser
	{
		public PremiumTransferMarketParser ()
		{
		}

		[Inject]
		public ITeamPlayerParser playerParser { get; set; }

		[Inject]
		public ITimeUtil timeUtil { get; set; }

		[Inject]
		public IPremiumTransferMarket PremiumTransferMarket { get;  set; }


		public void Parse (JsonData data)
		{
			if (data.AsDictionary.ContainsKey ("premium_scouts")) {
				PremiumTransferMarket.Players.Clear ();
				ParsePremiumData (data.AsDictionary ["premium_scouts"]);
			}
		}

		void ParsePremiumData (JsonData data)
		{
			var playerArray = data ["players"];
			// A missing expiry timestamp is treated as 0 before conversion.
			double timeStamp = !data.AsDictionary.ContainsKey ("expiry_timestamp") ? 0 : data.ParseDouble ("expiry_timestamp");
			var expiryDate = timeUtil.ConvertUnixTimeToDateTime(timeStamp);
			foreach (var innerKVP in playerArray.AsDictionary) {
				PremiumTransferMarket.Players.Add(ParsePremiumTransferMarketPlayer(innerKVP.Value, innerKVP.Key, expiryDate));
			}
		}

		PremiumTransferMarketPlayer ParsePremiumTransferMarketPlayer (JsonData data, string id, System.DateTime expiryDate)
		{
			var premiumPlayer = new PremiumTransferMarketPlayer ();

			var playerData = playerParser.ParsePlayer(data);
			playerData.ID = id;

			premiumPlayer.RefreshesAt = expiryDate;
			premiumPlayer.PlayerData = playerData;
			premiumPlayer.PriceInTokens = data.ParseInt32 ("player_cost");

			// A player counts as bought only when "hired" is present and true.
			if (data.AsDictionary.ContainsKey ("hired")) {
				premiumPlayer.Status = data.ParseBool ("hired") ? PremiumStatus.Bought : PremiumStatus.NotBought;
			} else {
				premiumPlayer.Status = PremiumStatus.NotBought;
			}

			return premiumPlayer;
		}


	}
}
