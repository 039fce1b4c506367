/*
 * Keeps a notification banner for a bidding player on screen while the auction runs, except while
 * a transfer market view is open. The command retains itself and listens for opened views:
 * transfer market views close the banner and any other view reopens it. It ends in ReleaseAll,
 * reached when a reminder fires at the player's ExpiresAt time or when the hide signal arrives,
 * which also opens the transfer market view. ReleaseAll closes the banner, removes the reminder
 * and the view listener, then releases.
 */
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.Util;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Commands
{
    public class ShowNotificationBannerCommand : strange.extensions.command.impl.Command
    {
        /// <summary>
        /// Null until the banner is first opened; CloseNotificationBanner skips the close while it
        /// is null.
        /// </summary>
        private IMediator _notificationBannerMediator;
        /// <summary>
        /// Handle of the end-of-bidding reminder, kept so ReleaseAll can remove it.
        /// </summary>
        private ITickable _endOfInitialRoundReminder;

        [Inject]
        public BiddingTransferMarketPlayer BiddingTransferMarketPlayer { get; set; }

        [Inject]
        public IMediatorFactory MediatorFactory { get; set; }

        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [Inject]
        public IReminderUtil ReminderUtil { get; set; }

        [Inject]
        public HideNotificationBannerSignal HideNotificationBannerSignal { get; set; }

        [Inject]
        public OpenedViewSignal OpenedViewSignal { get; set; }

        public override void Execute()
        {
            Retain();
            HideNotificationBannerSignal.AddOnce(HandleHideNotificationSignalReceived);
            OpenedViewSignal.AddListener(HandleViewOpened);
            // The reminder is set before the view check, so the command still ends on expiry when
            // it returns early below.
            ReleaseWhenBiddingIsOver();

            var openedViewType = ViewManager.GetOpenedMediator().viewType;
            if (IsTransferMarketViewType(openedViewType))
            {
                // A transfer market view is already showing, so no banner opens now;
                // HandleViewOpened opens it once a different view appears.
                return;
            }
            OpenNotificationBanner();
        }

        private void HandleHideNotificationSignalReceived()
        {
            ViewManager.OpenView(ViewType.transfer_market);
            ReleaseAll();
        }

        private void ReleaseWhenBiddingIsOver()
        {
            _endOfInitialRoundReminder = ReminderUtil.SetReminder(RemainingTime, tickable =>
            {
                ReleaseAll();
            });
        }

        private void CloseNotificationBanner()
        {
            if (_notificationBannerMediator == null)
            {
                return;
            }
            _notificationBannerMediator.Close();
        }

        private float RemainingTime
        {
            // Seconds left until the player's auction expires; for example, an ExpiresAt two
            // minutes after the current time gives 120.
            get { return (float) BiddingTransferMarketPlayer.ExpiresAt.Subtract(TimeUtil.CurrentTime).TotalSeconds; }
        }

        private void OpenNotificationBanner()
        {
            _notificationBannerMediator = MediatorFactory.GetMediatorForViewType(ViewType.notification_banner);
            _notificationBannerMediator.Open(null, BiddingTransferMarketPlayer);
        }

        /// <summary>
        /// The multi-step tutorial is grouped with the transfer screens, so it hides the banner
        /// too.
        /// </summary>
        private static bool IsTransferMarketViewType(ViewType openedViewType)
        {
            return openedViewType == ViewType.transfer_market ||
                   openedViewType == ViewType.transfer_detail ||
                   openedViewType == ViewType.transfer_filter ||
                   openedViewType == ViewType.transfer_bidding_rules ||
                   openedViewType == ViewType.transfer_compare ||
                   openedViewType == ViewType.transfer_squad ||
                   openedViewType == ViewType.multi_step_tutorial;
        }

        private void HandleViewOpened(ViewOpenSignalPayload viewOpenSignalPayload)
        {
            var viewType = viewOpenSignalPayload.ViewType;
            if (IsTransferMarketViewType(viewType))
            {
                CloseNotificationBanner();
            }
            else
            {
                OpenNotificationBanner();
            }
        }

        private void ReleaseAll()
        {
            CloseNotificationBanner();
            ReminderUtil.RemoveReminder(_endOfInitialRoundReminder);
            OpenedViewSignal.RemoveListener(HandleViewOpened);
            Release();
        }
    }
}
