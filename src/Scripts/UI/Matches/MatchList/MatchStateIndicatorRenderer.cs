/*
 * Configures one match-list indicator for a match state by swapping its background sprite, labels
 * and tints, and showing exactly one of its three child containers: versus, action or score
 * result. Each public Render method looks up sprites by name in the asset cache and text by
 * localization key, and the action-style states share SetToActionContainer. The last schedule
 * passed to RenderPlayedMatch or RenderFTUEMatch is kept in a field. RenderLiveMatch runs its
 * block check on that stored schedule, so one of those calls must come first for the same match.
 * All injected properties are dereferenced without checks and must be set before any render call.
 */
using UnityEngine;
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.UI.Matches.MatchList
{
    public class MatchStateIndicatorRenderer : IMatchStateIndicatorRenderer
    {
        [Inject]
        public IAssetsCache AssetsCache { get; set; }

        [Inject]
        public ILocalizationService LocalizationService { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public IAmateurMatchScheduler AmateurMatchScheduler { get; set; }

        /// <summary>
        /// Read by RenderLiveMatch to decide blocking. Until RenderPlayedMatch or RenderFTUEMatch
        /// sets it, the check runs on whatever schedule was stored last, or on null.
        /// </summary>
        private MatchSchedule _matchSchedule;

        public void RenderPlayedMatch(MatchSchedule matchSchedule, MatchStateIndicator matchStateIndicator)
        {
            // Stored so that a later RenderLiveMatch call checks this same schedule.
            _matchSchedule = matchSchedule;
            var result = matchSchedule.result;
            Sprite backgroundSprite;
            // Any result other than PlayerWon or PlayerLost falls through to the grey draw branch.
            if (result.Equals(MatchResult.PlayerWon))
            {
                backgroundSprite = AssetsCache.GetSpriteByName("btn_match_green");
                matchStateIndicator.ResultLabel.text = LocalizationService.GetText("matches_results_won");
            }
            else if (result.Equals(MatchResult.PlayerLost))
            {
                backgroundSprite = AssetsCache.GetSpriteByName("btn_match_red");
                matchStateIndicator.ResultLabel.text = LocalizationService.GetText("matches_results_lost");
            }
            else
            {
                backgroundSprite = AssetsCache.GetSpriteByName("btn_match_grey");
                matchStateIndicator.ResultLabel.text = LocalizationService.GetText("matches_results_draw");
            }

            matchStateIndicator.Background.sprite = backgroundSprite;
            // Background colour is reset to white in every state, so the sprite always shows
            // untinted whatever state the indicator showed before.
            matchStateIndicator.Background.color = Color.white;
            // Home goals come first whichever side the player is on: homeGoals 2 and awayGoals 1
            // gives "2:1".
            matchStateIndicator.ScoreLabel.text = matchSchedule.homeGoals + ":" + matchSchedule.awayGoals;
            // All three containers are set explicitly because the same indicator may have been
            // showing another state.
            matchStateIndicator.VersusContainer.gameObject.SetActive(false);
            matchStateIndicator.ActionContainer.gameObject.SetActive(false);
            matchStateIndicator.ScoreResultContainer.gameObject.SetActive(true);
        }

        public void RenderViewResults(MatchStateIndicator matchStateIndicator)
        {
            SetToActionContainer(
                matchStateIndicator,
                "btn_match_yellow",
                "icon_match_results",
                "matches_button_viewresults",
                Color.white,
                Constants.COLOR_MATCHES_YELLOW_TEXT
            );
        }

        public void RenderLiveMatch(MatchStateIndicator matchStateIndicator)
        {
            // Checks the stored _matchSchedule rather than an argument. A blocked match gets the
            // dark-yellow attention state instead of the play action.
            if (AmateurMatchScheduler.IsMatchBlocked(_matchSchedule))
            {
                RenderBlockedLiveMatch(matchStateIndicator);
                return;
            }

            RenderUnblockedLiveMatch(matchStateIndicator);
        }

        private void RenderUnblockedLiveMatch(MatchStateIndicator matchStateIndicator)
        {
            // During FTUE only the label text changes; the sprites and tints are the same as for a
            // normal live match.
            string descriptionLocaKey = UserController.IsFTUE() ? "ftue_start_match_button" : "matches_view_livematch";
            SetToActionContainer(
                matchStateIndicator,
                "btn_match_yellow",
                "icon_match_play",
                descriptionLocaKey,
                Color.white,
                Constants.COLOR_MATCHES_YELLOW_TEXT
            );
        }

        /// <summary>
        /// RenderPreparedMatch, RenderFutureMatch and RenderFtueFutureMatch produce identical
        /// output: a blue background with only the versus container shown.
        /// </summary>
        public void RenderPreparedMatch(MatchStateIndicator matchStateIndicator)
        {
            var backgroundSprite = AssetsCache.GetSpriteByName("btn_match_blue");
            matchStateIndicator.Background.sprite = backgroundSprite;
            matchStateIndicator.Background.color = Color.white;
            matchStateIndicator.VersusContainer.gameObject.SetActive(true);
            matchStateIndicator.ActionContainer.gameObject.SetActive(false);
            matchStateIndicator.ScoreResultContainer.gameObject.SetActive(false);
        }

        public void RenderPrepareMatch(MatchStateIndicator matchStateIndicator)
        {
            SetToActionContainer(
                matchStateIndicator,
                "btn_match_yellow",
                "icon_match_prepare",
                "matches_button_prepare_match",
                Color.white,
                Constants.COLOR_MATCHES_YELLOW_TEXT
            );
        }

        public void RenderFutureMatch(MatchStateIndicator matchStateIndicator)
        {
            var backgroundSprite = AssetsCache.GetSpriteByName("btn_match_blue");
            matchStateIndicator.Background.sprite = backgroundSprite;
            matchStateIndicator.Background.color = Color.white;
            matchStateIndicator.VersusContainer.gameObject.SetActive(true);
            matchStateIndicator.ActionContainer.gameObject.SetActive(false);
            matchStateIndicator.ScoreResultContainer.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// The icon and the label both use the dark-yellow text colour, whereas the other action
        /// states leave the icon white.
        /// </summary>
        public void RenderBlockedLiveMatch(MatchStateIndicator matchStateIndicator)
        {
            SetToActionContainer(
                matchStateIndicator,
                "btn_match_darkyellow",
                "icon_attention",
                "matches_task_not_complete",
                Constants.COLOR_MATCHES_DARKYELLOW_TEXT,
                Constants.COLOR_MATCHES_DARKYELLOW_TEXT
            );
        }
        
        public void RenderFtueFutureMatch(MatchStateIndicator matchStateIndicator)
        {
            var backgroundSprite = AssetsCache.GetSpriteByName("btn_match_blue");
            matchStateIndicator.Background.sprite = backgroundSprite;
            matchStateIndicator.Background.color = Color.white;
            matchStateIndicator.VersusContainer.gameObject.SetActive(true);
            matchStateIndicator.ActionContainer.gameObject.SetActive(false);
            matchStateIndicator.ScoreResultContainer.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// The block check runs before isPlayed is looked at, so a blocked match shows the
        /// attention state whether or not it has been played.
        /// </summary>
        public void RenderFTUEMatch(MatchSchedule matchSchedule, MatchStateIndicator matchStateIndicator)
        {
            _matchSchedule = matchSchedule;
            if (AmateurMatchScheduler.IsMatchBlocked(matchSchedule))
            {
                RenderBlockedLiveMatch(matchStateIndicator);
                return;
            }

            // A played match goes through RenderLiveMatch, which asks the scheduler again about
            // the schedule stored above. If the answer is the same, it draws the unblocked play
            // action.
            if (matchSchedule.isPlayed)
                RenderLiveMatch(matchStateIndicator);
            else
                RenderFtueFutureMatch(matchStateIndicator);
        }
        
        /// <summary>
        /// Shared by every action-style state. It sets the background and icon sprites, the icon
        /// tint, and the localized label and its tint, then shows only the action container. The
        /// background stays white whatever tints are passed in.
        /// </summary>
        private void SetToActionContainer(MatchStateIndicator matchStateIndicator, string backgroundAssetName,
            string iconAssetName, string descriptionLocaKey, Color tintIcon, Color tintText)
        {
            var backgroundSprite = AssetsCache.GetSpriteByName(backgroundAssetName);
            matchStateIndicator.Background.sprite = backgroundSprite;
            matchStateIndicator.Background.color = Color.white;
            var iconSprite = AssetsCache.GetSpriteByName(iconAssetName);
            matchStateIndicator.ActionIcon.sprite = iconSprite;
            matchStateIndicator.ActionIcon.color = tintIcon;
            matchStateIndicator.ActionLabel.text = LocalizationService.GetText(descriptionLocaKey);
            matchStateIndicator.ActionLabel.color = tintText;
            matchStateIndicator.VersusContainer.gameObject.SetActive(false);
            matchStateIndicator.ActionContainer.gameObject.SetActive(true);
            matchStateIndicator.ScoreResultContainer.gameObject.SetActive(false);
        }
    }
}
