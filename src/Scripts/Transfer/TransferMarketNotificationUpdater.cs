using System;
using System.Linq;
using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Notification;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Transfer
{
    public class TransferMarketNotificationUpdater : ITransferMarketNotificationUpdater, ITickable
    {
        private const float UpdateIntervalInSeconds = 30f;
        private static readonly TimeSpan EndingSoon = TimeSpan.FromHours(1);

        [Inject]
        public IBiddingTransferMarket BiddingTransferMarket { get; set; }

        [Inject]
        public IGameNotificationManager NotificationManager { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [Inject]
        public ITickEngine TickEngine { get; set; }

        [Inject]
        public IAuctionService AuctionService { get; set; }

        [Inject]
        public GetAuctionEventsSignal GetAuctionEventsSignal { get; set; }

        [Inject]
        public ShowNotificationBannerSignal ShowNotificationBannerSignal { get; set; }

        private bool _initialized;

        [PostConstruct]
        public void Initialize()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            BiddingTransferMarket.OnBiddedOnNewPlayer += OnPlayerChanged;
            BiddingTransferMarket.OnBiddingTransferMarketPlayerAdded += OnPlayerChanged;
            BiddingTransferMarket.OnBiddingTransferMarketPlayerVanished += OnPlayerChanged;
            AuctionService.OnRoundStarted += OnRoundStarted;
            AuctionService.OnAuctionEnded += OnAuctionEnded;
            TickEngine.Add(this, UpdateIntervalInSeconds, true);
        }

        // A new round of an auction the user takes part in: the banner leads him to the market while it runs.
        private void OnRoundStarted(AuctionRoundStarted roundStarted)
        {
            var player = BiddingTransferMarket.Players.FirstOrDefault(p => p.AuctionId == roundStarted.AuctionId);
            if (player != null && player.HasUserBidOnPlayer && !player.HasBiddingReachedAnEnd)
            {
                ShowNotificationBannerSignal.Dispatch(player);
            }
        }

        // An auction ended: its result comes as an auction event.
        private void OnAuctionEnded(AuctionEnded auctionEnded)
        {
            GetAuctionEventsSignal.Dispatch(UpdateNotifications);
        }

        public void Tick(float delta, float totalDuration)
        {
            UpdateNotifications();
        }

        private void OnPlayerChanged(BiddingTransferMarketPlayer player)
        {
            UpdateNotifications();
        }

        private void UpdateNotifications()
        {
            var players = BiddingTransferMarket.Players.ToList();
            var now = TimeUtil.CurrentTime;
            NotificationManager.SetNotificationCountForTypeTo(InGameNotification.transfer_bidding_ending,
                players.Count(p => p.HasUserBidOnPlayer && !p.HasBiddingReachedAnEnd && p.ExpiresAt - now < EndingSoon));
            NotificationManager.SetNotificationCountForTypeTo(InGameNotification.transfer_bidding_reclaim,
                players.Count(p => p.State == AuctionState.auction_loss && p.ReclaimTokens > 0));
            NotificationManager.SetNotificationCountForTypeTo(InGameNotification.transfer_bidding_finished,
                players.Count(p => p.State == AuctionState.auction_won));
        }
    }
}
