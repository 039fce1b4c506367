/*
 * Tutorial popup that fills a newspaper-style view with a title, a days-remaining subtitle and
 * league leaderboard cells, and closes when the player touches anywhere on it.
 */
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Util.Extensions;
using Alsanor.Strange.Mediators;
using UnityEngine;

namespace Alsanor.RoadToGlory.Mediators
{
    public class FtuePromotionNewspaperMediator : Mediator<FtuePromotionNewspaper>
    {
        [Inject]
        public ISimpleLeagueCellProvider SimpleLeagueCellProvider { get; set; }

        [Inject]
        public ILeagueModel LeagueModel { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        /// <summary>
        /// Empty override, so the base back-button handling does not run; only a touch closes the
        /// popup.
        /// </summary>
        public override void OnBackButtonClicked()
        {
        }

        public override void UpdateLocalization()
        {
            view.TitleLabel.text = localization.GetText("tutorial_newspaper_title");
            // Derived from the current match day, e.g. match day 10 gives 16, and passed as the
            // subtitle's format argument.
            int daysRemaining = 26 - LeagueModel.GetMatchDay();
            view.SubTitleLabel.text = localization.GetText("tutorial_newspaper_subtitle", daysRemaining);
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.OnViewTouched += HandleViewTouched;
            LoadLeaderboard();
        }

        public override void OnViewWillDisappear()
        {
            view.OnViewTouched -= HandleViewTouched;
        }

        private void LoadLeaderboard()
        {
            // Reparents every cell object the provider holds under the view's leaderboard
            // container.
            SimpleLeagueCellProvider.Assets.ForEach(cell => cell.GetComponent<RectTransform>().SetParentAndReset(view.LeaderboardTransform));
        }

        private void HandleViewTouched()
        {
            ViewManager.CloseView(this);
        }
    }
}
