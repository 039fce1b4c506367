/*
 * Holds the players offered in the bidding market and keeps them in sync with auction service
 * events. Initialize subscribes handlers for accepted bids, rejected bids, round starts and status
 * updates. Each handler finds the matching entry in Players by player ID or auction ID and pushes
 * bids, next prices and the round into it. A player added while not participating gets a vanish
 * reminder timed to its expiry; the reminder removes the player and dispatches the signal that
 * fetches market players again. Joining an auction or removing the player cancels the reminder,
 * and reminders are kept by player ID in _vanishReminders.
 */
using UnityEngine;

namespace Alsanor.RoadToGlory.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Net.Http;
	using Parser;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Util;
	using Alsanor.RoadToGlory.View;
	using Alsanor.RoadToGlory.User;

    public class BiddingTransferMarket : TransferMarket<BiddingTransferMarketPlayer>, ITransferMarket<BiddingTransferMarketPlayer>, IBiddingTransferMarket
	{
        [Inject]
	    public IUserController UserController { get; set; }

        [Inject]
	    public IAuctionService AuctionService { get; set; }

        [Inject]
	    public IEconomyModel EconomyModel { get; set; }

        [Inject]
	    public GetBiddingMarketPlayersSignal GetBiddingMarketPlayersSignal { get; set; }

        [Inject]
	    public IPromptUtil PromptUtil { get; set; }


        #region IBiddingTransferMarket implementation

        /// <summary>
        /// Starting each event with an empty delegate lets the market raise it without a null
        /// check.
        /// </summary>
        public event Action<BiddingTransferMarketPlayer> OnBiddedOnNewPlayer = delegate { };

        public event Action<BiddingTransferMarketPlayer> OnBiddingTransferMarketPlayerVanished = delegate { };

        public event Action<BiddingTransferMarketPlayer> OnBiddingTransferMarketPlayerAdded = delegate { };

        [PostConstruct]
        public void Initialize()
        {
			// This runs as a PostConstruct step, after injection, because AuctionService must
			// already be set.
			this.AuctionService.OnBidAccepted += this.HandleBidAccepted;
			this.AuctionService.OnBidRejected += this.HandleBidRejected;
			this.AuctionService.OnRoundStarted += this.HandleRoundStarted;
			this.AuctionService.OnStatusUpdate += this.HandleStatusUpdate;
        }

        public void AddPlayer(BiddingTransferMarketPlayer biddingTransferMarketPlayer)
        {
            this.Players.Add(biddingTransferMarketPlayer);

            // Only not_participating players get a vanish reminder; players in other states stay
            // until RemovePlayer is called.
            switch (biddingTransferMarketPlayer.State)
            {
                case AuctionState.not_participating:
                    AddVanishReminder(biddingTransferMarketPlayer);
                    break;
            }


            this.OnBiddingTransferMarketPlayerAdded(biddingTransferMarketPlayer);
        }

        public void JoinAuctionFor(BiddingTransferMarketPlayer biddingTransferMarketPlayer)
        {
            biddingTransferMarketPlayer.JoinAuction();
            // Cancelling the reminder keeps a player the user has bid on from vanishing at its
            // expiry time.
            this.RemoveVanishReminder(biddingTransferMarketPlayer);
            this.OnBiddedOnNewPlayer(biddingTransferMarketPlayer);
        }

        public void SetAuctionLostForPlayer(
            BiddingTransferMarketPlayer biddingTransferMarketPlayer,
            int reclaimTokens,
            int claimCost)
        {
            biddingTransferMarketPlayer.LoseAuction(reclaimTokens, claimCost);

            // The player is added only if the list does not already contain it, so a result can
            // put back a player the market no longer lists. This path adds no vanish reminder and
            // raises no added event.
            if (this.Players.Contains(biddingTransferMarketPlayer))
            {
                return;
            }
            this.Players.Add(biddingTransferMarketPlayer);
        }

        public void SetAuctionWonForPlayer(BiddingTransferMarketPlayer biddingTransferMarketPlayer, int claimCost)
        {
            biddingTransferMarketPlayer.WinAuction(claimCost);

            if (this.Players.Contains(biddingTransferMarketPlayer))
            {
                return;
            }
            this.Players.Add(biddingTransferMarketPlayer);
        }

        public void RemovePlayer(BiddingTransferMarketPlayer biddingTransferMarketPlayer)
        {
            // The reminder is cancelled first so it cannot fire later for a player that is already
            // gone.
            this.RemoveVanishReminder(biddingTransferMarketPlayer);
            this.Players.Remove(biddingTransferMarketPlayer);
            this.OnBiddingTransferMarketPlayerVanished(biddingTransferMarketPlayer);
        }

        private void HandleBidRejected(BidRejected bidRejected)
        {
            // Any other rejection reason is ignored and shows no prompt.
            switch (bidRejected.Reason)
            {
                case BidRejectReason.not_enough_tokens:
                    PromptUtil.ShowPurchasePrompt(CurrencyStatus.MissingTokens, Tracking.InsufficientFundsType.bid_auction_player);
                    break;

                case BidRejectReason.not_enough_coins:
                    PromptUtil.ShowPurchasePrompt(CurrencyStatus.MissingCoins, Tracking.InsufficientFundsType.bid_auction_player);
                    break;
            }
        }

        private void HandleBidAccepted(BidAccepted bidAccepted)
        {
            // If no player has this ID, FirstOrDefault returns null and the next line throws a
            // NullReferenceException.
            BiddingTransferMarketPlayer biddingTransferMarketPlayer = Players.FirstOrDefault(x => string.Equals(x.PlayerData.ID, bidAccepted.PlayerId));
            biddingTransferMarketPlayer.SetAuctionBids(bidAccepted.Bids, bidAccepted.NextBidCoins);
            // The token count reported by the auction replaces the local economy value.
            this.EconomyModel.token = bidAccepted.TokensLeft;
        }

        private void HandleRoundStarted(AuctionRoundStarted auctionRoundStarted)
        {
            BiddingTransferMarketPlayer player;
            // Without a player ID, the round is matched by auction ID. With one, the player is
            // matched by ID and given the auction ID, so later status updates, which match only by
            // auction ID, can find it.
            if (string.IsNullOrEmpty(auctionRoundStarted.PlayerId))
            {
                player = Players.FirstOrDefault(
                    x => string.Equals(x.AuctionId, auctionRoundStarted.AuctionId));
            }
            else
            {
                player = Players.FirstOrDefault(
                    x => string.Equals(x.PlayerData.ID, auctionRoundStarted.PlayerId));

                player.AuctionId = auctionRoundStarted.AuctionId;
            }

            player.StartNewRound(auctionRoundStarted);
        }

        private void HandleStatusUpdate(AuctionStatusUpdate auctionStatusUpdate)
        {
            Debug.Log("Status update, " + auctionStatusUpdate);

            // This lookup finds the player only after HandleRoundStarted has stored the auction ID
            // on it.
            var biddingTransferMarketPlayer
                = this.Players.FirstOrDefault(x => string.Equals(x.AuctionId, auctionStatusUpdate.AuctionId));
            biddingTransferMarketPlayer.SetAuctionBids(auctionStatusUpdate.Bids, auctionStatusUpdate.NextBidCoins);
            biddingTransferMarketPlayer.NextBidInTokens = auctionStatusUpdate.NextBidTokens;
            biddingTransferMarketPlayer.NextBidInCoins = auctionStatusUpdate.NextBidCoins;
            biddingTransferMarketPlayer.RoundIndex = auctionStatusUpdate.Round;
        }
        #endregion


        private void AddVanishReminder(BiddingTransferMarketPlayer biddingTransferMarketPlayer)
        {
            // Example: ExpiresAt 90 seconds after the current time gives a 90-second reminder.
            float remainingReminderSeconds = (float) biddingTransferMarketPlayer.ExpiresAt.Subtract(this.TimeUtil.CurrentTime).TotalSeconds;

            var vanishReminder = this.ReminderUtil.SetReminder(remainingReminderSeconds, tickable =>
            {
                this.RemovePlayer(biddingTransferMarketPlayer);
                this.GetBiddingMarketPlayersSignal.Dispatch();
            });
            // Dictionary.Add throws if a reminder is already stored under the same player ID.
            this._vanishReminders.Add(biddingTransferMarketPlayer.PlayerData.ID, vanishReminder);
        }

        public IList<BiddingTransferMarketPlayer> NotExpiredPlayers
        {
            get
            {
                // Expired players stay in the result if their bidding has reached an end. A new
                // list is built on each read, so changing it does not touch Players.
                return this.Players.Where(player => player.ExpiresAt > this.TimeUtil.CurrentTime || player.HasBiddingReachedAnEnd).ToList();
            }
        }

        private readonly Dictionary<string, ITickable> _vanishReminders =
            new Dictionary<string, ITickable>();

        private void RemoveVanishReminder(BiddingTransferMarketPlayer transferMarketPlayer)
        {
            // Players that never got a reminder, or whose reminder was already cancelled, return
            // here.
            if (!this._vanishReminders.ContainsKey(transferMarketPlayer.PlayerData.ID))
            {
                return;
            }

            var vanishReminder = this._vanishReminders[transferMarketPlayer.PlayerData.ID];
            this.ReminderUtil.RemoveReminder(vanishReminder);
            this._vanishReminders.Remove(transferMarketPlayer.PlayerData.ID);
        }

        /// <summary>
        /// The new modifier hides the base method, which always returns Affordable. Affordability
        /// here is checked against the current coin cost with zero tokens.
        /// </summary>
        public new CurrencyStatus GetCurrencyStatusOfPlayer(BiddingTransferMarketPlayer player)
        {
            return this.EconomyModel.GetCurrencyStatus(player.CurrentCoinCost, 0);
        }
    }
}
