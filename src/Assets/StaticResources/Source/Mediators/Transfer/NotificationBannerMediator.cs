using System;
using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.UI.Transfer;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    // Opened and closed by ShowNotificationBannerCommand outside the view history; a tap asks it to lead to the transfer market.
    public class NotificationBannerMediator : Mediator<NotificationBannerView>
    {
        [Inject]
        public HideNotificationBannerSignal HideNotificationBannerSignal { get; set; }

        public override void OnRegister()
        {
            view.BannerButton.onClick.AddListener(OnBannerClicked);
        }

        public override void OnRemove()
        {
            view.BannerButton.onClick.RemoveListener(OnBannerClicked);
            base.OnRemove();
        }

        public override void Open(Action onComplete = null, object payload = null)
        {
            base.Open(onComplete, payload);
            GetRootTransform().SetParent(ContextView.NotificationTransform, false);
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            var player = payload as BiddingTransferMarketPlayer;
            if (player == null)
            {
                return;
            }
            string key = player.State == AuctionState.auction_won ? "notification_banner_auction_won"
                : player.State == AuctionState.auction_loss ? "notification_banner_auction_lost"
                : "notification_banner_auction_running";
            view.MessageLabel.text = localization.GetText(key, player.PlayerData.lastName);
        }

        private void OnBannerClicked()
        {
            HideNotificationBannerSignal.Dispatch();
        }
    }
}
