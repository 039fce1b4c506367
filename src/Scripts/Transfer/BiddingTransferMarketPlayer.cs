using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Transfer
{
    // A player in the auction market: the user's state in its auction, the rounds and the bids of the current round.
    public class BiddingTransferMarketPlayer : TransferMarketPlayer
    {
        // Older name of the state where the player is only shown in the market.
        public static class BiddingState
        {
            public const AuctionState parading = AuctionState.not_participating;
        }

        private int _roundIndex = 1;
        private int _claimCost;

        public BiddingTransferMarketPlayer(AuctionState state)
        {
            State = state;
        }

        public event Action<BiddingTransferMarketPlayer> OnStatusUpdated = delegate { };

        public event Action<BiddingTransferMarketPlayer> OnBidsUpdated = delegate { };

        public event Action<BiddingTransferMarketPlayer> OnCurrentRoundChanged = delegate { };

        public AuctionState State { get; private set; }

        public string AuctionId { get; set; }

        public string EventId { get; set; }

        public DateTime ExpiresAt { get; set; }

        public int NextBidInTokens { get; set; }

        public int NextBidInCoins { get; set; }

        public int ReclaimTokens { get; private set; }

        public string CurrentLeaderId { get; private set; }

        public List<AuctionBid> AuctionBids { get; private set; } = new List<AuctionBid>();

        public int RoundIndex
        {
            get { return _roundIndex; }
            set
            {
                if (value != _roundIndex)
                {
                    _roundIndex = value;
                    OnCurrentRoundChanged(this);
                }
            }
        }

        public int CurrentRound
        {
            get { return _roundIndex; }
        }

        public int CurrentCoinCost
        {
            get { return HasBiddingReachedAnEnd ? _claimCost : NextBidInCoins; }
        }

        public bool HasBiddingReachedAnEnd
        {
            get { return State == AuctionState.auction_won || State == AuctionState.auction_loss; }
        }

        public bool HasUserBidOnPlayer
        {
            get { return State != AuctionState.not_participating; }
        }

        public void JoinAuction()
        {
            SetState(AuctionState.in_lobby);
        }

        public void StartNewRound(AuctionRoundStarted roundStarted)
        {
            if (!string.IsNullOrEmpty(roundStarted.AuctionId))
            {
                AuctionId = roundStarted.AuctionId;
            }
            if (roundStarted.NextRoundAt != default(DateTime))
            {
                ExpiresAt = roundStarted.NextRoundAt;
            }
            AuctionBids = new List<AuctionBid>();
            SetState(AuctionState.in_auction);
            RoundIndex = roundStarted.Round > 0 ? roundStarted.Round : _roundIndex + 1;
            OnBidsUpdated(this);
        }

        public void SetAuctionBids(IEnumerable<AuctionBid> bids, int nextBidInCoins)
        {
            AuctionBids = bids == null ? new List<AuctionBid>() : new List<AuctionBid>(bids);
            NextBidInCoins = nextBidInCoins;
            if (AuctionBids.Count > 0)
            {
                CurrentLeaderId = AuctionBids[AuctionBids.Count - 1].TeamId;
            }
            OnBidsUpdated(this);
        }

        public void WinAuction(int claimCost)
        {
            _claimCost = claimCost;
            ReclaimTokens = 0;
            SetState(AuctionState.auction_won);
        }

        public void LoseAuction(int reclaimTokens, int claimCost)
        {
            _claimCost = claimCost;
            ReclaimTokens = reclaimTokens;
            SetState(AuctionState.auction_loss);
        }

        public string RemainFormattedBiddingTime(DateTime now)
        {
            var left = ExpiresAt - now;
            if (left < TimeSpan.Zero)
            {
                left = TimeSpan.Zero;
            }
            return left.TotalHours >= 1
                ? string.Format("{0}:{1:D2}:{2:D2}", (int)left.TotalHours, left.Minutes, left.Seconds)
                : string.Format("{0:D2}:{1:D2}", left.Minutes, left.Seconds);
        }

        public override bool Equals(object obj)
        {
            var other = obj as BiddingTransferMarketPlayer;
            if (other == null || PlayerData == null || other.PlayerData == null)
            {
                return ReferenceEquals(this, obj);
            }
            return string.Equals(PlayerData.ID, other.PlayerData.ID);
        }

        public override int GetHashCode()
        {
            return PlayerData == null || PlayerData.ID == null ? 0 : PlayerData.ID.GetHashCode();
        }

        private void SetState(AuctionState state)
        {
            if (state != State)
            {
                State = state;
                OnStatusUpdated(this);
            }
        }
    }
}
