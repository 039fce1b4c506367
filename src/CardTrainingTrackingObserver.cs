/*
 * Tracks the card-training tutorial task: entering training, choosing a player, the coach speech
 * steps, applying cards and claiming the reward. View events arrive through the base observer's
 * hooks. The use-cards signal is subscribed in OnPostConstruct and removed in OnDestroy. A private
 * flag tells apart two coach speeches that close with the same view type.
 */
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers
{
    public class CardTrainingTrackingObserver : BaseFunnelTrackingObserver
    {
        /// <summary>
        /// Set after the first counted tutorial speech closes. OnDestroy does not reset it, so it
        /// keeps its value for the lifetime of this instance.
        /// </summary>
        private bool _showedFirstTutorialSpeech = false;
        
        [Inject]
        public IUserTeam UserTeam { get; set; }
 
        [Inject]
        public IViewManager ViewManager { get; set; }

        [Inject]
        public SendUseCardsSignal SendUseCardsSignal { get; set; }
        
        protected override void OnPostConstruct()
        {
            SendUseCardsSignal.AddListener(OnSendUseCards);
        }

        protected override void OnDestroy()
        {
            SendUseCardsSignal.RemoveListener(OnSendUseCards);
        }

        protected override void OnViewShowed(ViewType viewType, object payload)
        {
            TrackIfTrue(viewType == ViewType.card_training, "380_07enter_player_training");
            
            if (viewType == ViewType.training_player_detail)
            {
                // The detail view's payload is a player id string, which is resolved through
                // UserTeam to get the player's TrackingInfo.
                TeamPlayerData playerData = UserTeam.PlayerByID((string) payload);
                Track("400_07player_selected", playerData.TrackingInfo);
            }
        }

        protected override void OnViewClosed(ViewType viewType, object payload, CloseType closeType)
        {
            TrackIfTrue(viewType == ViewType.modal_ftue_preview, "370_coach_head_to_player_training_next");

            // A closing speech counts only while its view type is still in the history. The first
            // such close tracks the select-player step and sets the flag; every later one tracks
            // the pick-two-cards step.
            bool viewIsInHistory = ViewManager.GetHistory().Contains(viewType);
            if (viewType == ViewType.feature_tutorial_speech)
            {
                if (viewIsInHistory)
                {
                    if (!_showedFirstTutorialSpeech)
                    {
                        Track("390_07coach_select_player_next");
                        _showedFirstTutorialSpeech = true;
                    }
                    else
                        Track("410_07coach_pick_2_cards_next");
                }
            }

            TrackIfTrue(viewType == ViewType.modal_ftue_collect, "430_07coach_claim_reward");
        }

        private void OnSendUseCards(List<CardType> cards, TeamPlayerData trainedPlayer)
        {
            Track("420_07cards_applied_ok", GetCardsTrackingMessage(cards));
        }
        
        /// <summary>
        /// Joins every card name with hyphens, so two cards give "&lt;first&gt;-&lt;second&gt;" and
        /// an empty list gives an empty string.
        /// </summary>
        private string GetCardsTrackingMessage(List<CardType> cards)
        {
            return string.Join("-", cards.Select(x => x.ToString()).ToArray());
        }        
    }
}
