using System;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Popup;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    // One row for each tier the model holds (tier n in row n - 1) with its range of league levels; the user's tier marked.
    public class LeagueTiersInfoMediator : PopupMediator<LeagueTiersInfoView>
    {
        [Inject]
        public ILeagueTiersModel LeagueTiersModel { get; set; }

        [Inject]
        public ILocalizationHelper LocalizationHelper { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.TitleLabel.text = localization.GetText("league_tiers_info_title");
            int userTier = LeagueTiersModel.GetTierForLeagueLevel(UserController.LeagueLevel);
            int lastLevel = 0;
            for (int i = 0; i < view.TierRows.Length; i++)
            {
                LeagueTierInfoRow row = view.TierRows[i];
                int tier = i + 1;
                int levels = GetLevelsInTier(tier);
                row.gameObject.SetActive(levels > 0);
                if (levels > 0)
                {
                    row.NameLabel.text = localization.GetText(LocalizationHelper.GetTextForLeagueTier(tier));
                    row.LevelsLabel.text = localization.GetText("league_tiers_info_levels", lastLevel + 1, lastLevel + levels);
                    row.OwnTierLabel.text = localization.GetText("league_tiers_info_own_tier");
                    row.OwnTierLabel.gameObject.SetActive(tier == userTier);
                    lastLevel += levels;
                }
            }
        }

        private int GetLevelsInTier(int tier)
        {
            try
            {
                return LeagueTiersModel.GetAmountOfLeagueLevelsInTier(tier);
            }
            catch (Exception)
            {
                // the model holds no such tier
                return 0;
            }
        }
    }
}
