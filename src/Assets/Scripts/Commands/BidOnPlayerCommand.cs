/*
 * Places the next bid on an auction player after checking that the economy can cover its coin and
 * token cost. An unaffordable bid reports the currency status through Failure and stops. The first
 * bid on a player joins the auction lobby through a backend request. That response updates game
 * state, and it must report a "success" status before the player is joined in the bidding market
 * model. Later bids go straight to the auction service.
 */
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.User;
using System;

namespace Alsanor.RoadToGlory.Commands
{
    public class BidOnPlayerCommand : TransferCommand
    {
        [Inject]
        public BiddingTransferMarketPlayer BiddingTransferMarketPlayer { get; set; }

        [Inject]
        public Action Success { get; set; }

        [Inject]
        public Action<CurrencyStatus> Failure { get; set; }

        [Inject]
        public IBiddingTransferMarket BiddingTransferMarket { get; set; }

        [Inject]
        public IEconomyModel EconomyModel { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public IUserCustomizationData UserCustomizationData { get; set; }

        [Inject]
        public IAuctionService AuctionService { get; set; }

        public override void Execute()
        {
            // Coins and tokens of the next bid are checked together. Any status other than
            // Affordable stops the bid before anything is retained or sent.
            var status = EconomyModel.GetCurrencyStatus(BiddingTransferMarketPlayer.NextBidInCoins,
                BiddingTransferMarketPlayer.NextBidInTokens);
            if (status != CurrencyStatus.Affordable)
            {
                Failure(status);
                return;
            }

            if (BiddingTransferMarketPlayer.State == BiddingState.PendingFirstBid)
            {
                // Retained so the command stays alive until the lobby request answers; each path
                // of the callback ends in Release or Fail.
                Retain();
                string data = CreateBidOnPlayerPayload();
                var request = RequestFactory.JoinLobby(data);

                Service.SendRequest(request, response =>
                {
                    GameStateParser.Parse(response.AsJson);
                    
                    // The status field is compared case-insensitively, so "Success" counts as
                    // well; any other value is treated as a rejected join.
                    var success = response.AsJson.ParseString("status").EqualsIgnoreCase("success");
                    if (success)
                    {
                        BiddingTransferMarket.JoinAuctionFor(BiddingTransferMarketPlayer);
                        Success();
                        Release();
                    }
                    else
                    {
                        Failure(status);
                        Fail();
                    }
                }, error =>
                {
                    Failure(status);
                    Fail();
                });
            }
            else
            {
                // Success is reported as soon as SendBid returns; nothing on this path waits for a
                // reply.
                AuctionService.SendBid(BiddingTransferMarketPlayer.AuctionId, BiddingTransferMarketPlayer.NextBidInTokens, BiddingTransferMarketPlayer.NextBidInCoins);
                Success();
                Release();
            }
        }

        private string CreateBidOnPlayerPayload()
        {
            // The body is {"player_id": <player ID>}, built by the base class helper.
            var payload = CreatePayloadDataWithID(BiddingTransferMarketPlayer.PlayerData.ID);
            return payload.ToJson();
        }
    }
}
