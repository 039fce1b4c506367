/*
 * Builds tracking parameters for a finished transfer-market hire, with one overload for auctions
 * and one for premium purchases. Both overloads start a fresh dictionary with the player's stats
 * and the current match day, filled in by the two private helpers, and then add keys for the
 * purchase type. The auction path also reads the injected economy model and comparison storage to
 * add cost, remaining coins and whether the player was compared.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Tracking
{
	public class BiddingParameterAdder : IBiddingParameterAdder
	{
		[Inject]
		public IMatchScheduleModel MatchScheduleModel { get; set; }
		[Inject]
		public ILeagueModel LeagueModel { get; set; }
		[Inject]
		public IBaconStorage BaconStorage { get; set; }
		[Inject]
		public IEconomyModel EconomyModel { get; set; }
		
		public Dictionary<string,object> AddParameters( BiddingTransferMarketPlayer transferMarketPlayer)
		{
			var data = new Dictionary<string, object>();
			
			this.AddPlayerParameters(transferMarketPlayer.PlayerData, data);
			this.AddMatchDayParameter(data);

			data["b_type"] = "auction";
			data["b_rslt"] = transferMarketPlayer.State.ToString().ToLower();
			data["comp"] = BaconStorage.IsPlayerCompared(transferMarketPlayer.PlayerData.ID) ? 1 : 0;
			
			// Rounds played leaves out the current round; for example, CurrentRound 4 gives 3.
			data["rounds"] = transferMarketPlayer.CurrentRound - 1;
			data["price_og"] = transferMarketPlayer.NextBidInCoins;

			if(transferMarketPlayer.State == AuctionState.auction_won)
			{
				data["price_paid"] = transferMarketPlayer.CurrentCoinCost;
				// Reports the coin balance left after paying, reading the price back from the
				// entry just stored.
				data["coins"] = EconomyModel.coins - (int)data["price_paid"];
			}
			
			if(transferMarketPlayer.State == AuctionState.auction_loss)
			{
				data["tokens"] = transferMarketPlayer.ReclaimTokens;
			}
			
			// Tokens are spent at 10 per completed round, and a lost auction subtracts the tokens
			// handed back; for example, CurrentRound 4 with 12 reclaimed gives 30 - 12 = 18, while
			// a win at round 4 gives 30.
			data["tspent"] = 
				transferMarketPlayer.State == AuctionState.auction_won ? 
					(transferMarketPlayer.CurrentRound - 1) * 10 : 
					((transferMarketPlayer.CurrentRound - 1) * 10) - transferMarketPlayer.ReclaimTokens; 
			
			data["aid"] = transferMarketPlayer.AuctionId;
			return data;
		}
		
		public Dictionary<string,object> AddParameters( PremiumTransferMarketPlayer transferMarketPlayer)
		{
			var data = new Dictionary<string, object>();

			
			this.AddPlayerParameters(transferMarketPlayer.PlayerData, data);
			this.AddMatchDayParameter(data);

			data["b_type"] = "premium";
			data["b_rslt"] = "hired";
			// Premium hires skip bidding, so the bidder and round counts are zero and the token
			// price fills the original, paid and spent values alike.
			data["max_bidders"] = 0;
			data["rounds"] = 0;
			data["price_og"] = transferMarketPlayer.PriceInTokens;
			data["price_paid"] = transferMarketPlayer.PriceInTokens;
			data["tspent"] = transferMarketPlayer.PriceInTokens;
			return data;
		}
		
		private void AddMatchDayParameter (Dictionary<string,object> data)
		{
			data["mtd"] = LeagueModel.GetMatchDay();
		}

		private void AddPlayerParameters ( TeamPlayerData playerData, Dictionary<string,object> data)
		{
			data["p_age"] = playerData.ageData.age;
			data["ball_ctr"] = playerData.control.level;
			data["block"] = playerData.blocking.level;
			data["cndn"] = playerData.condition;
			data["intercept"] = playerData.intercepting.level;
			data["lvl"] = playerData.rawLevel;
			data["p_id"] = playerData.ID;
			data["pos"] = playerData.position;
			data["pass"] = playerData.passing.level;
			data["shoot"] = playerData.scoring.level;
			data["tackling"] = playerData.tackling.level;
			data["cards"] = 0;
			data["sid"] = playerData.ID;
		}
	}
}
