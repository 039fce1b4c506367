using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    // The enjoy, rate-us and thanks screens (app_rating_enjoy, app_rating_rate_us, app_rating_thanks).
    public class AppRatingMediator : Mediator<AppRatingView>
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public PostponeAppRatingSignal PostponeAppRatingSignal { get; set; }

        [Inject]
        public DismissAppRatingSignal DismissAppRatingSignal { get; set; }

        [Inject]
        public PerformAppRatingSignal PerformAppRatingSignal { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnRegister()
        {
            view.YesButton.onClick.AddListener(OnYesClicked);
            view.NoButton.onClick.AddListener(OnNoClicked);
            view.LaterButton.onClick.AddListener(OnLaterClicked);
        }

        public override void OnRemove()
        {
            view.YesButton.onClick.RemoveListener(OnYesClicked);
            view.NoButton.onClick.RemoveListener(OnNoClicked);
            view.LaterButton.onClick.RemoveListener(OnLaterClicked);
            base.OnRemove();
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            bool isThanks = viewType == ViewType.app_rating_thanks;
            view.Title.text = localization.GetText(viewType + "_title");
            view.Message.text = localization.GetText(viewType + "_text");
            view.YesButton.GetLabel().text = localization.GetText(viewType == ViewType.app_rating_enjoy ? "app_rating_yes" : isThanks ? "button_close" : "app_rating_rate");
            view.NoButton.GetLabel().text = localization.GetText(viewType == ViewType.app_rating_enjoy ? "app_rating_no" : "app_rating_no_thanks");
            view.LaterButton.GetLabel().text = localization.GetText("app_rating_later");
            view.NoButton.gameObject.SetActive(!isThanks);
            view.LaterButton.gameObject.SetActive(!isThanks);
            TrackingService.TrackAppRating(viewType, AppRatingAction.open);
        }

        public override void OnBackButtonClicked()
        {
            if (viewType == ViewType.app_rating_thanks)
            {
                CloseView();
                return;
            }
            OnLaterClicked();
        }

        private void OnYesClicked()
        {
            if (viewType == ViewType.app_rating_enjoy)
            {
                TrackingService.TrackAppRating(viewType, AppRatingAction.yes);
                CloseView();
                ViewManager.OpenView(ViewType.app_rating_rate_us);
            }
            else if (viewType == ViewType.app_rating_rate_us)
            {
                TrackingService.TrackAppRating(viewType, AppRatingAction.rate_us);
                CloseView();
                PerformAppRatingSignal.Dispatch();
            }
            else
            {
                CloseView();
            }
        }

        private void OnNoClicked()
        {
            bool isEnjoy = viewType == ViewType.app_rating_enjoy;
            TrackingService.TrackAppRating(viewType, isEnjoy ? AppRatingAction.no : AppRatingAction.no_thanks);
            DismissAppRatingSignal.Dispatch();
            CloseView();
            if (isEnjoy)
            {
                ViewManager.OpenView(ViewType.app_rating_thanks);
            }
        }

        private void OnLaterClicked()
        {
            TrackingService.TrackAppRating(viewType, AppRatingAction.remind_me_later);
            PostponeAppRatingSignal.Dispatch();
            CloseView();
        }

        private void CloseView()
        {
            ViewManager.CloseView(this, null, CloseType.Ok);
        }
    }
}
