/*
 * Tracks the result of bidding on a player and deletes the stored comparison for that player, both
 * synchronously.
 */
using System;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Commands.Transfer
{
	public class TrackBiddingResultCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public BiddingTransferMarketPlayer BiddingTransferMarketPlayer { get; set; }

		[Inject]
		public Action OnSucceeded { get; set; }
		
		[Inject]
		public ITrackingService TrackingService { get; set; }
		
		[Inject]
		public IBaconStorage BaconStorage { get; set; }
		
		public override void Execute()
		{
			TrackingService.TrackBiddingItem(BiddingTransferMarketPlayer);
			// The stored comparison is deleted by the player's ID after the result is tracked.
			BaconStorage.DeleteComparedPlayer(BiddingTransferMarketPlayer.PlayerData.ID);
		}
	}
}
