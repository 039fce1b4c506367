/*
 * Reports funnel steps for the team drill and card training tasks. Which branch runs depends on
 * whether the drills view or the card training view is active, as reported by the base class.
 * Because of that, the same modal close maps to different steps per feature. Drill starts and card
 * use arrive through two signals, subscribed in OnPostConstruct and removed in OnDestroy. A
 * per-instance flag tells the first tutorial speech close in card training apart from later ones.
 */
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Ftue;

namespace Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers
{
    public class TrainingTrackingObserver : BaseFunnelTrackingObserver
    {
        /// <summary>
        /// Set after the first feature tutorial speech closes while card training is active. It is
        /// never reset, so every later close in this observer's lifetime reports the second coach
        /// step.
        /// </summary>
        private bool _showedFirstTutorialSpeech = false;

        [Inject]
        public SendUseDrillSignal SendUseDrillSignal { get; set; }

        [Inject]
        public IUserTeam UserTeam { get; set; }

        [Inject]
        public SendUseCardsSignal SendUseCardsSignal { get; set; }

        protected override void OnPostConstruct()
        {
            SendUseDrillSignal.AddListener(OnSendUseDrill);
            SendUseCardsSignal.AddListener(OnSendUseCards);
        }

        protected override void OnDestroy()
        {
            SendUseDrillSignal.RemoveListener(OnSendUseDrill);
            SendUseCardsSignal.RemoveListener(OnSendUseCards);
        }

        protected override void OnViewShowed(ViewType viewType, object payload)
        {
            if (ViewIsActive(ViewType.team_drills))
                TrackInDrillsViewShowed(viewType);

            if (ViewIsActive(ViewType.card_training))
                TrackInCardsViewShowed(viewType, payload);
        }

        protected override void OnViewClosed(ViewType viewType, object payload, CloseType closeType)
        {
            // Cancels are tracked before the active-view branches. The player detail payload is
            // cast to a card list, while the drill detail payload is passed on unchanged.
            if (viewType == ViewType.training_player_detail && closeType == CloseType.Cancel)
                Track("421_07cards_applied_cancel", GetCardsTrackingMessage((List<CardType>)payload));
            else if (viewType == ViewType.team_drills_detail && closeType == CloseType.Cancel)
                Track("351_06team_drill_cancel", payload);

            // Card training is checked first, so if both views are active only the card branch
            // runs on close. OnViewShowed instead checks both independently.
            if (ViewIsActive(ViewType.card_training))
                TrackInCardsViewClosed(viewType);
            else if (ViewIsActive(ViewType.team_drills))
                TrackInDrillsViewClosed(viewType);

            if (viewType == ViewType.modal_ftue_preview)
            {
                // Both checks run, so a preview close tracks one step for each of the two tasks
                // that is active.
                TrackIfTrue(TaskManager.IsTaskActive(TaskType.task_card_training), 
                                                     "370_coach_head_to_player_training_next");
                TrackIfTrue(TaskManager.IsTaskActive(TaskType.task_start_drill), 
                                                     "330_coach_team_drills_are_great_next");
            }

        }

        void TrackInDrillsViewClosed(ViewType viewType)
        {
            TrackIfTrue(viewType == ViewType.modal_ftue_collect, "360_06coach_claim_reward");
        }

        void TrackInDrillsViewShowed(ViewType viewType)
        {
            TrackIfTrue(viewType == ViewType.team_drills, "340_06enter_team_drills");
        }

        void TrackInCardsViewShowed(ViewType viewType, object payload)
        {
            TrackIfTrue(viewType == ViewType.card_training, "380_07enter_player_training");

            if (viewType == ViewType.training_player_detail)
            {
                // For the player detail view, the payload is the player id string. It is resolved
                // to the team player whose tracking info is sent.
                TeamPlayerData player = UserTeam.PlayerByID((string)payload);
                Track("400_07player_selected", player.TrackingInfo);
            }
        }

        void TrackInCardsViewClosed(ViewType viewType)
        {
            if (viewType == ViewType.feature_tutorial_speech)
            {
                if (!_showedFirstTutorialSpeech)
                {
                    Track("390_07coach_select_player_next");
                    _showedFirstTutorialSpeech = true;
                }
                else
                    Track("410_07coach_pick_2_cards_next");
            }

            TrackIfTrue(viewType == ViewType.modal_ftue_collect, "430_07coach_claim_reward");
        }

        void OnSendUseDrill(DrillType drillType, int playerCount)
        {
            Track("350_06team_drill_started", drillType);
        }

        void OnSendUseCards(List<CardType> cards, TeamPlayerData trainedPlayer)
        {
            Track("420_07cards_applied_ok", GetCardsTrackingMessage(cards));
        }

        /// <summary>
        /// Joins each card's enum name with '-': two cards yield "X-Y", and an empty list yields an
        /// empty string.
        /// </summary>
        string GetCardsTrackingMessage(List<CardType> cards)
        {
            // we can safely join the cards with '-' as this char is not used in any card string representation
            return string.Join("-", cards.Select(x => x.ToString()).ToArray());
        }
    }
}
