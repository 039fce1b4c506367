/*
 * Parses a JSON object of bidding transfer market players and adds new ones to the injected
 * market. Each entry becomes a BiddingTransferMarketPlayer with its auction state, player
 * attributes, next bid costs and next round time, plus the auction ID for in_auction entries. An
 * entry is skipped when the market already contains an equal player. It is also skipped when its
 * state is not_participating and its round ends in under 10 seconds.
 */
using System;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Parser
{
	public class BiddingTransferMarketParser : IBiddingTransferMarketParser
	{
        public BiddingTransferMarketParser()
		{
		}
		
		[Inject]
		public ITeamPlayerParser PlayerParser{ get; set;}
		
		[Inject]
		public ITimeUtil TimeUtil {get;set;}
		
		[Inject]
		public IBiddingTransferMarket BiddingTransferMarket {get;set;}
		
		[Inject]
		public IUserController UserController {get;set;}
		
		public void Parse( LitJson.JsonData data) {
			var players = data.AsDictionary;
			foreach( var item in players) {
				var parsedPlayer = ParseBiddingTransferMarketPlayer( item.Value);
				// Contains relies on the player type's own equality, and a skipped entry leaves
				// the market unchanged.
				if( BiddingTransferMarket.Players.Contains( parsedPlayer) || IsNotBiddedPlayerExpiringSoon(parsedPlayer)) {
					continue;
				}
				
				BiddingTransferMarket.AddPlayer( parsedPlayer);
			}
		}
		
		private bool IsNotBiddedPlayerExpiringSoon (BiddingTransferMarketPlayer biddingTransferMarketPlayer)
		{
			// Any time under 10 seconds counts as soon, including a negative value for a past
			// time; 5 seconds left with state not_participating returns true.
			var timespan = biddingTransferMarketPlayer.ExpiresAt.Subtract( TimeUtil.CurrentTime).TotalSeconds;
			bool expiresSoon = timespan < 10;
			return expiresSoon && (biddingTransferMarketPlayer.State == AuctionState.not_participating);
		}

		private BiddingTransferMarketPlayer ParseBiddingTransferMarketPlayer( LitJson.JsonData data) {
			
			// The state is read first because the constructor takes it and it decides below
			// whether auction_id is read.
			var  containee = new  BiddingTransferMarketPlayer ( data.ParseEnum<AuctionState>("state"));
			containee.PlayerData = PlayerParser.ParsePlayer( data.AsDictionary["attributes"]);
			containee.NextBidInTokens = data.ParseInt32 ("next_bid_tokens");
			containee.NextBidInCoins = data.ParseInt32 ("next_bid_coins");
			containee.ExpiresAt = ParseNextRoundAt (data);
            
            var auctionTransferPlayer = containee;
            if( auctionTransferPlayer.State == AuctionState.in_auction){
                auctionTransferPlayer.AuctionId = data.ParseString( "auction_id");
		    }
			return containee;
		}

		private DateTime ParseNextRoundAt (LitJson.JsonData data)
		{
			// next_round_at is a Unix timestamp; the converted time becomes the player's
			// ExpiresAt.
			var nextRoundAtTimestamp = data.ParseDouble ("next_round_at");
			return TimeUtil.ConvertUnixTimeToDateTime (nextRoundAtTimestamp);
		}

	}
}
