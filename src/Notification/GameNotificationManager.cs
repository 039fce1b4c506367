/*
 * Keeps in-game notification counts for each InGameNotification type, which can be reset, set and
 * read. It also gives a global total and raises a change event.
 */
using System;

namespace Alsanor.RoadToGlory.Notification
{
    public enum InGameNotification
    {
        /// <summary>
        /// Members are grouped by screen prefix: dashboard, matches, squad, cards, drills, transfer
        /// and management.
        /// </summary>
        dashboard_collect_merch,
        dashboard_collect_sponsor,

        matches_watch_live,
        matches_view_result,
        matches_prepare,
        matches_schedule_practice,

        squad_player_red_carded,
        squad_player_injured,
        squad_player_new,

        cards_new,

        drills_ready,

        transfer_bidding_ending,
        transfer_bidding_reclaim,
        transfer_bidding_finished,
        transfer_win_first,

        management_unsigned_sponsor,
        management_setup_customization
    }

    public interface IGameNotificationManager
    {
        event Action OnGlobalNotificationCountDidChange;

        void ResetNotificationCountForType(InGameNotification type);
        void SetNotificationCountForTypeTo(InGameNotification type, int amount);
        int GetNotificationCountForType(InGameNotification type);

        bool HasNotification(InGameNotification type);
        /// <summary>
        /// One total across all types, separate from the per-type counts above.
        /// </summary>
        int GetGlobalNotificationCount();

        bool HasAnyNotification();
    }
}
