/*
 * Maps each view type to the slash-separated prefab path of its screen through a fixed dictionary,
 * and writes a log line when a view type has no entry. A lookup never throws for a missing key;
 * the caller gets null back instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Alsanor.RoadToGlory.View
{
    public class ResourcePathResolver : IResourcePathResolver
    {
        /// <summary>
        /// Several view types share one path: the five shop_* types all open Shop/Shop, the three
        /// game-shutdown types open GameStopped, match shares PostMatch with post_match, and
        /// match_result_card_screen shares MatchResultView with match_result. Each key may appear
        /// only once, because a duplicate key in a collection initializer throws when the resolver
        /// is constructed, so adding a view means adding exactly one entry here.
        /// </summary>
        private readonly Dictionary<ViewType, string> _mapping = new Dictionary<ViewType, string>
        {
            { ViewType.dashboard, "Dashboard/Dashboard" }, { ViewType.matches, "Matches/MatchList" }, { ViewType.card_training, "Training/CardTraining/CardTraining" }, { ViewType.team_drills, "Training/Drills/TeamDrills" }, { ViewType.squad_and_tactics, "SquadTactics/SquadTactics" }, { ViewType.tactics_select, "SquadTactics/TacticsSelect" }, { ViewType.premium_detail, "Transfer/PremiumDetail" }, { ViewType.cheat, "Setup/CheatMenu" }, { ViewType.forced_update, "Setup/ForceUpdate" }, { ViewType.match_setup, "Matches/MatchSetup" }, { ViewType.live_match, "Matches/LiveMatch" }, { ViewType.ftue_promotion_contract, "FTUE/Promotion/FtuePromotionContract" }, { ViewType.user_profile, "UserProfiles/UserProfile" }, { ViewType.schedule_practice_match, "Matches/SchedulePracticeMatch" }, { ViewType.post_match, "Matches/PostMatch" }, { ViewType.transfer_market, "Transfer/TransferMarket" }, { ViewType.club_management, "ClubManagement/ClubManagement" }, { ViewType.competitions, "Competitions/Competitions" }, { ViewType.squad_player_detail, "SquadTactics/SquadPlayerDetail" }, { ViewType.special_ability_information, "Shared/SpecialAbilityInformation" }, { ViewType.training_player_detail, "Training/CardTraining/TrainingPlayerDetail" }, { ViewType.sponsor_detail_view, "Sponsors/SponsorsDetail" }, { ViewType.sponsor_signed_view, "Sponsors/SponsorSigned" }, { ViewType.team_drills_detail, "Training/Drills/TeamDrillsDetail" }, { ViewType.transfer_compare, "Transfer/TransferCompare" }, { ViewType.transfer_detail, "Transfer/TransferDetail" }, { ViewType.transfer_filter, "Transfer/TransferFilter" }, { ViewType.transfer_squad, "Transfer/TransferSquad" }, { ViewType.feature_tutorial_speech, "FTUE/FeatureTutorials/FeatureTutorialSpeech" }, { ViewType.modal_purchase_prompt, "Shop/ModalPurchasePrompt" }, { ViewType.modal_success, "Responses/ModalSuccess" }, { ViewType.modal_failure, "Responses/ModalFailure" }, { ViewType.submit_team_name, "FTUE/ModalSubmitTeamName" }, { ViewType.modal_ftue_collect, "FTUE/ModalFtueCollect" }, { ViewType.modal_ftue_preview, "FTUE/ModalFtuePreview" }, { ViewType.modal_ftue_blocker, "FTUE/Info/ModalFtueInfo" }, { ViewType.modal_ftue_team_name_saved, "FTUE/Info/ModalSavedTeamName" }, { ViewType.player_purchase_confirm, "Transfer/PlayerPurchaseConfirm" }, { ViewType.season_progression, "Progression/SeasonProgression" }, { ViewType.league_rules, "Competitions/League/LeagueRules" }, { ViewType.settings, "Settings/Settings" }, { ViewType.team_drills_execution, "Training/Drills/TeamDrillsExecution" }, { ViewType.match_result, "Matches/MatchResultView" }, { ViewType.loading_screen, "Setup/LoadingScreen" }, { ViewType.fatal_error, "Responses/ModalFatalError" }, { ViewType.no_internet_popup, "Responses/ModalNoInternet" }, { ViewType.exit_game, "Responses/ModalExitGame" }, { ViewType.shop_tokens, "Shop/Shop" }, { ViewType.shop_coins, "Shop/Shop" }, { ViewType.shop_training_cards, "Shop/Shop" }, { ViewType.shop_healing_tokens, "Shop/Shop" }, { ViewType.shop_resting_tokens, "Shop/Shop" }, { ViewType.notification_banner, "Transfer/NotificationBanner" }, { ViewType.transfer_bidding_rules, "Transfer/TransferBiddingRules" }, { ViewType.ftue_promotion_newspaper, "FTUE/Promotion/FtuePromotionNewspaper" }, { ViewType.release_player_confirm, "SquadTactics/ReleasePlayerConfirm" }, { ViewType.intro_video, "FTUE/Intro/IntroVideo" }, { ViewType.cup_rules, "Competitions/Cups/CupRules" }, { ViewType.multi_step_tutorial, "FTUE/MultiStepTutorial" }, { ViewType.card_uncovering, "Training/CardTraining/CardOpening/UncoverTrainingCards" }, { ViewType.app_rating_enjoy, "AppRating/AppRatingEnjoy" }, { ViewType.app_rating_rate_us, "AppRating/AppRatingRateUs" }, { ViewType.app_rating_thanks, "AppRating/AppRatingThanks" }, { ViewType.league_tiers_info, "Competitions/League/LeagueTiersInfo" },
            { ViewType.game_shutting_down, "GameStopped" },
            { ViewType.game_shutdown, "GameStopped" },
            { ViewType.game_shutdown_iap_modal, "GameStopped" },
            { ViewType.match, "Matches/PostMatch" },
            { ViewType.match_result_card_screen, "Matches/MatchResultView" }
        };

        /// <summary>
        /// Returns the mapped path, or null after a debug log line when the view type has no
        /// mapping, so callers receive null for unmapped views.
        /// </summary>
        public string GetPathForScreen(ViewType viewType)
        {
            string path;
            // The return value of TryGetValue is ignored; on a miss it sets path to null, which
            // the next check then catches.
            _mapping.TryGetValue(viewType, out path);

            // IsNullOrEmpty would also flag an entry mapped to an empty string, though every
            // current entry is non-empty.
            if (string.IsNullOrEmpty(path))
            {
                // Debug.Log writes to the Unity console as an ordinary message, not as a warning
                // or an error.
                Debug.Log("Couldnt find path for " + viewType);
            }

            return path;
        }
    }
}
