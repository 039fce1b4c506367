/*
 * Completes a won auction when the user can pay the player's current coin cost. The claim is made
 * by dispatching ClaimPlayerSignal with the player and two callbacks. Success removes the player
 * from the bidding market, opens the purchase confirmation, announces the purchase and runs
 * OnSucceeded before release; an error shows its message and fails. Without enough coins, a
 * purchase prompt for missing coins is shown instead.
 */
using System;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands.Transfer
{
	public class WonBiddingCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public BiddingTransferMarketPlayer BiddingTransferMarketPlayer { get; set; }

		[Inject]
		public Action OnSucceeded { get; set; }

		[Inject]
		public IPromptUtil PromtUtil { get; set; }

		[Inject]
		public ITrackingService TrackingService { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		[Inject]
		public ClaimPlayerSignal ClaimPlayerSignal { get; set; }

		[Inject]
		public PlayerPurchaseSucceededSignal PlayerPurchaseSucceeded { get; set; }

		[Inject]
		public IBiddingTransferMarket BiddingTransferMarket { get; set; }

		[Inject]
		public IEconomyModel EconomyModel { get; set; }

		public override void Execute()
		{
			if (EconomyModel.CanSpendCash(BiddingTransferMarketPlayer.CurrentCoinCost))
			{
				Retain();

				ClaimPlayerSignal.Dispatch(BiddingTransferMarketPlayer, ()=>
				{
                    BiddingTransferMarket.RemovePlayer(BiddingTransferMarketPlayer);
					ViewManager.OpenView(ViewType.player_purchase_confirm);
					PlayerPurchaseSucceeded.Dispatch(BiddingTransferMarketPlayer);
					
					OnSucceeded();
					Release();
				}, (error)=>
				{
					ViewManager.OpenView(ViewType.modal_failure, error.Message);
					Fail();
				} );
				return;
			}

			// Reached only when the coin cost cannot be spent; the command is not retained here
			// and OnSucceeded is not called.
			PromtUtil.ShowPurchasePrompt(CurrencyStatus.MissingCoins, InsufficientFundsType.win_auction_player);
		}
	}
}
