/*
 * Tracks the buy-player tutorial task: entering the transfer market, selecting a premium player,
 * signing them, and closing the coach dialogs. View hooks come from the base observer. The hire
 * signal is subscribed in OnPostConstruct and removed in OnDestroy, so it is heard only between
 * construction and Destroy.
 */
using System;
using Alsanor.RoadToGlory.Teams;
using Alsanor.RoadToGlory.Transfer;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Tracking.Funnel.TaskObservers
{
    public class BuyPlayerTrackingObserver : BaseFunnelTrackingObserver
    {
        [Inject]
        public HirePremiumMarketPlayerSignal HirePremiumMarketPlayerSignal { get; set; }
        
        protected override void OnPostConstruct()
        {
            HirePremiumMarketPlayerSignal.AddListener(OnHirePremiumMarketPlayer);
        }

        protected override void OnDestroy()
        {
            HirePremiumMarketPlayerSignal.RemoveListener(OnHirePremiumMarketPlayer);
        }

        protected override void OnViewShowed(ViewType viewType, object payload)
        {
            // For premium_detail the payload is cast to PremiumTransferMarketPlayer, and that
            // player's TrackingInfo becomes the event argument.
            if (viewType == ViewType.premium_detail)
            {
                PremiumTransferMarketPlayer playerForSale = (PremiumTransferMarketPlayer) payload;

                Track("130_02player_selected", playerForSale.PlayerData.TrackingInfo);
            }

            TrackIfTrue(viewType == ViewType.transfer_market, "110_02enter_transfer_market");
        }

        protected override void OnViewClosed(ViewType viewType, object payload, CloseType closeType)
        {
            TrackIfTrue(viewType == ViewType.modal_ftue_preview, "100_coach_sign_players_next");
            // The tutorial speech close counts here only while the transfer market is in the view
            // history. The && skips the history lookup for every other view.
            TrackIfTrue(viewType == ViewType.feature_tutorial_speech && ViewIsActive(ViewType.transfer_market), "120_02coach_buy_player_free_next");
            TrackIfTrue(viewType == ViewType.modal_ftue_collect, "150_02coach_claim_reward");
        }

        private void OnHirePremiumMarketPlayer(TeamPlayerData player, Action success, Action<Exception> error)
        {
            Track("140_02player_signed", player.TrackingInfo);
        }
    }
}
