using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.UI.Progression
{
    public class SeasonProgressionMediator : Mediator<SeasonProgressionView>
    {
        public override MediatorType MediatorType => MediatorType.Popup;

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.ContinueButton.onClick.AddListener(HandleContinueClicked);

            var data = (SeasonProgressionPayload)payload;
            view.TitleLabel.text = localization.GetText(data.Title);
            view.DescriptionLabel.text = localization.GetText(data.Description);
            view.PositionLabel.text = localization.GetText("progression_popup_position", data.LeaguePosition);
            view.LeagueLevelLabel.text = localization.GetText("progression_popup_league_level", data.OldLeagueLevel, data.NewLeagueLevel);
            view.PromotedMarker.SetActive(data.HasBeenPromoted);
            view.RewardListView.ShowRewards(localization.GetText("cup_separator_rewards"), data.Rewards);
            view.ContinueButton.GetLabel().text = localization.GetText("button_continue");
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            view.ContinueButton.onClick.RemoveListener(HandleContinueClicked);
        }

        private void HandleContinueClicked()
        {
            ViewManager.CloseView(this, null, CloseType.Ok);
        }
    }
}
