/*
 * Sends extended-funnel tracking events for gameplay actions outside the tutorial: match setup
 * steps, merchandise collection, training cards, transfer market auctions and scouting, sponsors,
 * drills, saved cup match setups and scheduled practice matches. StartTracking subscribes every
 * handler at once: ten to signals and one to the bidding market's OnBiddedOnNewPlayer event. Each
 * handler turns its arguments into one event name, sometimes with a single string argument built
 * from the payload, and hands it to TrackingService.TrackExtendedFunnel. The three transfer
 * handlers share GetTransferPlayerTrackingArgs, so auction and scouting events describe players in
 * the same format.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Commands;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Tracking.ExtendedFunnel
{
    public class AdditionalExtendedFunnelTracker : IAdditionalExtendedFunnelTracker
    {
        [Inject]
        public ITrackingService TrackingService { get; set; }

        [Inject]
        public IBiddingTransferMarket BiddingTransferMarket { get; set; }

        [Inject]
        public IMatchScheduleFacade MatchScheduleFacade { get; set; }
       
        [Inject]
        public FinishedMatchSetupStepSignal FinishedMatchSetupStepSignal { get; set; }

        [Inject]
        public CollectMerchandiseSignal CollectMerchandiseSignal { get; set; } 

        [Inject]
        public SendUseCardsSignal SendUseCardsSignal { get; set; }

        [Inject]
        public ClaimPlayerSignal ClaimPlayerSignal { get; set; }

        [Inject]
        public HirePremiumMarketPlayerSignal HirePremiumMarketPlayerSignal { get; set; }

        [Inject]
        public SignSponsorSignal SignSponsorSignal { get; set; }

        [Inject]
        public SendUseDrillSignal SendUseDrillSignal { get; set; }

        [Inject]
        public SaveMatchSetupSignal SaveMatchSetupSignal { get; set; }

        [Inject]
        public TransferMarketTabChangeSignal TransferMarketTabChangeSignal { get; set; }       
        
        [Inject]
        public SchedulePracticeMatchSignal SchedulePracticeMatchSignal { get; set; }

        public void StartTracking()
        {
            FinishedMatchSetupStepSignal.AddListener(OnMatchSetupStepFinished);
            CollectMerchandiseSignal.AddListener(OnMerchandiseCollected);
            SendUseCardsSignal.AddListener(OnTrainingCardsApplied);
            BiddingTransferMarket.OnBiddedOnNewPlayer += OnBiddedOnNewPlayer;
            ClaimPlayerSignal.AddListener(OnTransferBiddingWon);
            HirePremiumMarketPlayerSignal.AddListener(OnPremiumPlayerSigned);
            SignSponsorSignal.AddListener(OnSponsorSigned);
            SendUseDrillSignal.AddListener(OnTeamDrilled);
            SaveMatchSetupSignal.AddListener(OnMatchSetupSaved);
            TransferMarketTabChangeSignal.AddListener(OnTransferMarketTabChanged);
            SchedulePracticeMatchSignal.AddListener(OnPracticeMatchScheduled);
        }

        /// <summary>
        /// The competition type and both callbacks are ignored, so every practice match scheduled
        /// through the signal counts once.
        /// </summary>
        private void OnPracticeMatchScheduled(CompetitionType arg1, Action<DateTime> arg2, Action<Exception> arg3)
        {
            TrackingService.TrackExtendedFunnel("820_practice_match_scheduled");
        }

        /// <summary>
        /// Tab 0 is tracked as the auction tab and tab 1 as the scouting tab; any other index sends
        /// nothing.
        /// </summary>
        private void OnTransferMarketTabChanged(int tabIndex)
        {
            if (tabIndex == 0)
                TrackingService.TrackExtendedFunnel("840_transfer_market_enter_auction");
            else if (tabIndex == 1)
                TrackingService.TrackExtendedFunnel("860_transfer_market_enter_scouting");
        }

        /// <summary>
        /// Only cup matches are tracked. The schedule for matchId comes from the match provider,
        /// and any other competition type returns early. The round from the schedule's
        /// AdditionalCupData becomes the single argument, so a third-round cup match sends "3".
        /// </summary>
        private void OnMatchSetupSaved(string matchId)
        {
            MatchSchedule schedule = MatchScheduleFacade.MatchProvider.GetScheduleByID(matchId);

            if (schedule.CompetitionType != CompetitionType.cup)
                return;

            AdditionalCupData cupData = schedule.GetAdditionalScheduleData<AdditionalCupData>();
            TrackingService.TrackExtendedFunnel("910_cup_match_prepared", new object[] {cupData.RoundInCup.ToString()});
        }

        /// <summary>
        /// The drill type's enum name is the only argument; playerCount is not used.
        /// </summary>
        private void OnTeamDrilled(DrillType type, int playerCount)
        {
            TrackingService.TrackExtendedFunnel("880_drilled_team", new object[] {type.ToString()});
        }

        /// <summary>
        /// The argument joins category and type with an underscore, giving
        /// "&lt;Category&gt;_&lt;Type&gt;".
        /// </summary>
        private void OnSponsorSigned(SponsorCommandVo sponsor)
        {
            TrackingService.TrackExtendedFunnel("875_sponsor_signed", new object[] {sponsor.Category + "_" + sponsor.Type});
        }

        /// <summary>
        /// The success and failure callbacks are not used, so the event is sent when the signal
        /// fires without waiting for either outcome.
        /// </summary>
        private void OnPremiumPlayerSigned(TeamPlayerData player, Action success, Action<Exception> failure)
        {
            object[] playerInfoArgs = GetTransferPlayerTrackingArgs(player);

            TrackingService.TrackExtendedFunnel("870_transfer_market_scouting_signed", playerInfoArgs);
        }
        
        /// <summary>
        /// Uses the same player description as the other transfer events, taken from the bidding
        /// player's PlayerData; the callbacks are ignored.
        /// </summary>
        private void OnTransferBiddingWon(BiddingTransferMarketPlayer player, Action success, Action<Exception> failure)
        {
            object[] playerInfoArgs = GetTransferPlayerTrackingArgs(player.PlayerData);
            
            TrackingService.TrackExtendedFunnel("855_transfer_market_auction_won", playerInfoArgs);
        }

        /// <summary>
        /// Subscribed as a plain C# event on the bidding market rather than as a signal; the player
        /// is described the same way as in the signal handlers.
        /// </summary>
        private void OnBiddedOnNewPlayer(BiddingTransferMarketPlayer player)
        {
            object[] playerInfoArgs = GetTransferPlayerTrackingArgs(player.PlayerData);

            TrackingService.TrackExtendedFunnel("850_transfer_market_auction_entry_fee", playerInfoArgs);
        }

        /// <summary>
        /// Builds a one-element array holding "position_level_age". The raw level goes through
        /// TruncateToFirstDecimal first. For example, a level of 7.4 and an age of 23 give
        /// "&lt;position&gt;_7.4_23".
        /// </summary>
        private static object[] GetTransferPlayerTrackingArgs(TeamPlayerData player)
        {
            PlayerTypes position = player.position;
            float level = player.rawLevel.TruncateToFirstDecimal();
            int age = player.ageData.age;
            object[] playerInfoArgs = {position + "_" + level + "_" + age};
            return playerInfoArgs;
        }

        /// <summary>
        /// Only the first two cards are read and joined with a hyphen, giving
        /// "&lt;first&gt;-&lt;second&gt;"; further cards and the trained player are not used.
        /// </summary>
        private void OnTrainingCardsApplied(List<CardType> cards, TeamPlayerData trainedPlayer)
        {
            object[] cardInfoArgs = {cards[0] + "-" + cards[1]};
            TrackingService.TrackExtendedFunnel("835_player_training_cards_applied", cardInfoArgs);
        }

        /// <summary>
        /// The collected amount is not sent; each collection counts as one event.
        /// </summary>
        private void OnMerchandiseCollected(int amount)
        {
            TrackingService.TrackExtendedFunnel("825_merchandise_collect");
        }

        /// <summary>
        /// Only three setup steps produce events, and any other step passes through the switch
        /// silently. Tempo and tackling choices are sent as lower-cased enum names. Each branch
        /// reads only the parameter that matches its step.
        /// </summary>
        private void OnMatchSetupStepFinished(MatchSetupStep setupStep, MatchTacklingStyle tacklingStyle, MatchTempoIntensity tempoIntensity)
        {
            switch (setupStep)
            {
                case MatchSetupStep.MarkOpponents:
                    TrackingService.TrackExtendedFunnel("805_prepare_match_marked");
                    break;
                case MatchSetupStep.TempoIntensity:
                {
                    object[] tempoJson = {tempoIntensity.ToString().ToLower()};
                    TrackingService.TrackExtendedFunnel("810_prepare_match_tempo", tempoJson);
                    break;
                }
                case MatchSetupStep.TackleStyle:
                {
                    object[] tackleJson = {tacklingStyle.ToString().ToLower()};
                    TrackingService.TrackExtendedFunnel("815_prepare_match_tackling", tackleJson);
                    break;
                }
            }
        }
    }
}
