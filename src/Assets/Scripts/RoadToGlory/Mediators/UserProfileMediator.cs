/*
 * Shows another club's profile next to the user's own club: header logos, jerseys and names, club
 * info, a side-by-side statistics table, recent match results and the other club's formation. The
 * payload arrives as a set of profiles. OnViewRendered splits it into ownProfile and otherProfile
 * by comparing team IDs with the user's ID before any panel is filled, because every Update method
 * reads those two fields. Most panels describe only the other club; the statistics rows and
 * last-match icons compare both. Formation player views come from formationPlayerViewBuilder and
 * are released when the popup disappears.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UIExtensions;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.Mediators
{
    /// <summary>
    /// Mediator for the popup showing the profile of another club compared to the user's own.
    /// </summary>
    public class UserProfileMediator : Mediator<UserProfileView>
    {
        private string profileID;
        /// <summary>
        /// Set by ReceivePayload. InitProfileView and all the Update methods below expect both
        /// fields to be non-null.
        /// </summary>
        private UserProfileVO ownProfile;
        private UserProfileVO otherProfile;

        [Inject]
        public IEmblemDataModel EmblemDataModel { get; set; }

        [Inject]
        public IUserController userController { get; set; }

        [Inject]
        public IStarRatingRenderer starRatingRenderer { get; set; }

        [Inject]
        public IAssetsCache cache { get; set; }

        [Inject]
        public IFormationPlayerViewBuilder formationPlayerViewBuilder { get; set; }

        [Inject]
        public ILeagueModel LeagueModel { get; set; }

        [Inject]
        public IJerseyModel JerseyModel { get; set; }

        public override MediatorType MediatorType
        {
            get { return MediatorType.Popup; }
        }

        public override void OnViewWillAppear()
        {
            base.OnViewWillAppear();
            view.closeButton.onClick.AddListener(CloseView);
        }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            // Releases every player view the builder handed out, so the formation is not left in
            // the container for the next showing.
            ClearFormation();
            view.closeButton.onClick.RemoveListener(CloseView);
        }

        public override void UpdateLocalization()
        {
            view.leaguePositionHeader.text = localization.GetText("profile_league_position", new object[0]);
            view.teamRatingLabel.text = localization.GetText("profile_rating", new object[0]);
            view.divisionLabel.text = localization.GetText("profile_division", new object[0]);
            view.foundedLabel.text = localization.GetText("profile_date_founded", new object[0]);
            view.avgPlayerAgeLabel.text = localization.GetText("profile_avg_player_age", new object[0]);
            view.clubInfoTabLabel.text = localization.GetText("profile_tab_club_info", new object[0]);
            view.statisticsTabLabel.text = localization.GetText("profile_tab_statistics", new object[0]);
            view.formationTabLabel.text = localization.GetText("profile_tab_formation", new object[0]);
            view.lastMatchesLabel.text = localization.GetText("profile_last_matches", new object[] { 5 });
        }

        public override void OnViewRendered()
        {
            // The payload has to be read before InitProfileView, because every panel reads
            // ownProfile and otherProfile.
            ReceivePayload();
            InitProfileView();
        }

        private void ReceivePayload()
        {
            UserProfilesVO profiles = payload as UserProfilesVO;
            if (profiles != null)
            {
                // First throws InvalidOperationException when nothing matches, so the payload must
                // contain the user's team and at least one other team. If there are several other
                // teams, the first one listed is taken.
                ownProfile = profiles.profiles.First(x => x.team.ID == userController.userID);
                otherProfile = profiles.profiles.First(x => x.team.ID != userController.userID);
            }
        }

        private void ClearFormation()
        {
            formationPlayerViewBuilder.ReleaseAll();
        }

        private void CloseView()
        {
            ViewManager.CloseView(this, null, CloseType.Ok);
        }

        private void InitProfileView()
        {
            UpdateTeamLogos();
            UpdateTeamJerseys();
            UpdateTeamNames();
            UpdateClubInfo();
            UpdateStatistics();
            // Only the other club's formation is drawn, with players not facing up.
            UpdatePlayerFormation(otherProfile.team, view.formationPlayerContainer, false);
        }

        private void UpdateTeamJerseys()
        {
            view.HomeJerseyImage.sprite = JerseyModel.GetJersey(otherProfile.team.CustomizationData.HomeJerseyId, false);
            view.AwayJerseyImage.sprite = JerseyModel.GetJersey(otherProfile.team.CustomizationData.AwayJerseyId, false);
        }

        private void UpdateTeamLogos()
        {
            Sprite emblem = EmblemDataModel.GetEmblem(otherProfile.team.CustomizationData.EmblemId);
            view.clubInfoTeamLogo.sprite = emblem;
            view.teamLogoLarge.sprite = emblem;
            view.teamLogoSmall.sprite = emblem;
        }

        private void UpdateTeamNames()
        {
            view.statsOwnTeamName.text = ownProfile.team.name;
            view.statsOtherTeamName.text = otherProfile.team.name;
            view.clubInfoTeamName.text = otherProfile.team.name;
            view.teamName.text = otherProfile.team.name;
        }

        private void UpdateClubInfo()
        {
            starRatingRenderer.Render(view.teamRating, otherProfile.team.players, false);
            // The league position text comes already formatted from LeagueModel.
            view.leaguePositionLabel.text = LeagueModel.GetLocalizedPositionInLeague(otherProfile.statistics.PositionInLeague);
            // Formatted as a two-digit day, a two-digit month and a four-digit year, separated by
            // dots.
            view.founded.text = otherProfile.dateCreated.ToString("dd.MM.yyyy");
            // Shown with one decimal place; for example, an average of 24.46 shows as 24.5.
            view.avgAge.text = otherProfile.statistics.AveragePlayerAge.ToString("0.0");
            view.division.text = otherProfile.LeagueLevel.ToString();
        }

        private void UpdateStatistics()
        {
            // Each row puts the user's value in the first column and the other club's value in the
            // second, each with one decimal; for example, 2 shows as 2.0.
            UpdateStat(view.goalsFor, "profile_goals_for", ownProfile.statistics.GoalsFor.ToString("0.0"), otherProfile.statistics.GoalsFor.ToString("0.0"));
            UpdateStat(view.goalsAgainst, "profile_goals_against", ownProfile.statistics.GoalsAgainst.ToString("0.0"), otherProfile.statistics.GoalsAgainst.ToString("0.0"));
            UpdateStat(view.possessions, "profile_possessions", ownProfile.statistics.Possesion.ToString("0.0"), otherProfile.statistics.Possesion.ToString("0.0"));
            UpdateStat(view.attemptsFor, "profile_attempts_for", ownProfile.statistics.AttemptsFor.ToString("0.0"), otherProfile.statistics.AttemptsFor.ToString("0.0"));
            UpdateStat(view.attemptsAgainst, "profile_attempts_against", ownProfile.statistics.AttemptsAgainst.ToString("0.0"), otherProfile.statistics.AttemptsAgainst.ToString("0.0"));
            UpdateStat(view.passPercent, "profile_passes_completed", ownProfile.statistics.PassesCompleted.ToString("0.0"), otherProfile.statistics.PassesCompleted.ToString("0.0"));

            // The passPercent row is rendered a second time, with completed passes as a percentage
            // of all passes. This replaces the raw count written to the same row just above.
            float ownPassPercent = ownProfile.statistics.PassesCompleted / ownProfile.statistics.Passes * 100f;
            float otherPassPercent = otherProfile.statistics.PassesCompleted / otherProfile.statistics.Passes * 100f;
            UpdateStat(view.passPercent, "profile_passes_completed", ownPassPercent.ToString("0.0"), otherPassPercent.ToString("0.0"));

            // Results fill the icon slots in order; see UpdateLastMatches.
            UpdateLastMatches(view.ownMatchIconList, ownProfile.statistics.PastMatchResults);
            UpdateLastMatches(view.otherMatchIconList, otherProfile.statistics.PastMatchResults);
        }

        private void UpdateStat(StatListItem listItem, string localizationKey, string own, string other)
        {
            // The label is localized again on every call.
            string label = localization.GetText(localizationKey, new object[0]);
            listItem.Render(label, own, other);
        }

        private void UpdateLastMatches(Image[] matchIconList, MatchResult[] pastMatchResults)
        {
            // The icon array decides how many slots exist. With 5 icons and 3 results, slots 0 to
            // 2 show results and slots 3 and 4 are hidden. Results beyond the last icon are never
            // shown.
            for (int i = 0; i < matchIconList.Length; i++)
            {
                if (i < pastMatchResults.Length)
                {
                    matchIconList[i].gameObject.SetActive(true);
                    Sprite resultIcon;
                    MatchResult result = pastMatchResults[i];
                    // Any result other than a win or a loss gets the draw icon.
                    if (result == MatchResult.PlayerWon)
                    {
                        resultIcon = cache.GetSpriteByName("icon_win");
                    }
                    else if (result == MatchResult.PlayerLost)
                    {
                        resultIcon = cache.GetSpriteByName("icon_loss");
                    }
                    else
                    {
                        resultIcon = cache.GetSpriteByName("icon_draw");
                    }
                    matchIconList[i].sprite = resultIcon;
                }
                else
                {
                    matchIconList[i].gameObject.SetActive(false);
                }
            }
        }

        private void UpdatePlayerFormation(Team formation, RectTransform container, bool facingUp)
        {
            // Builds one view per player and places it at the player's grid point in the
            // container. The jersey always comes from otherProfile's home jersey, whatever team is
            // passed in.
            for (int i = 0; i < formation.players.Count; i++)
            {
                PlayerVO player = formation.players[i];
                ICompactPlayerView playerView;
                Vector3 fieldPosition;
                // The builder calls are chained. BuildSimple creates the view and returns it
                // through out, the field position for the grid point is computed next, and the
                // last call sizes the view and attaches it at that position.
                formationPlayerViewBuilder
                    .BuildSimple(player.level, otherProfile.team.CustomizationData.HomeJerseyId, out playerView)
                    .GetPlayerFieldPosition(player.gridPoint, facingUp, container, out fieldPosition)
                    .ResizeAndAttachPlayerToField(playerView, container, fieldPosition);
            }
        }
    }
}
