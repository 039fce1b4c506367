/*
 * Holds the state of one auction in settable properties: auction id, round index, next bid cost in
 * coins and in tokens, expiry time and the bids so far.
 */
using System;
using Alsanor.RoadToGlory.Transfer;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Models;
using LitJson;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Net.Http;

namespace Alsanor.RoadToGlory.Parser
{
	public class AuctionStatus
	{
		/// <summary>
		/// A new status starts at round 1 with an empty bid list, so AuctionBids is not null until
		/// a caller replaces it.
		/// </summary>
		public AuctionStatus(){
            AuctionBids = new List<AuctionBid> ();
            RoundIndex = 1;
        }
        public string AuctionId{get;set;}
		public int RoundIndex{get;set;}

		public int NextBidInCoins {get;set;}

		public int NextBidInTokens {get;set;}

		public DateTime ExpiresAt {get;set;}

		public List<AuctionBid> AuctionBids{ get; set;}
	}
}
