/*
 * Decides, for each main navigation button, whether it shows a red dot and what hint text goes
 * with it, based on the pending in-game notifications. Each Update method first asks the task
 * manager whether the button's feature is still locked, and a locked button gets no dot and an
 * empty message. Otherwise the method checks notification types in a fixed priority order. The
 * first match picks a localized message, sometimes pluralized by a count. Every method then passes
 * its result to UpdateButtonRedDot, so all buttons go through one common path to the view.
 */
using System;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Alsanor.RoadToGlory;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Notification;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Tracking;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.View;
using UnityEngine;
using Assets.Sources.Helper;
using Timer = Assets.Sources.Helper.Timer;
using Alsanor.RoadToGlory.Util.Extensions;

namespace Alsanor.RoadToGlory.Mediators {
  /// <summary>
  /// The provider returns this helper when the user is not in FTUE. The navigation mediator calls
  /// one Update method per button whenever it refreshes badges.
  /// </summary>
  public class MenuNotificationUtil : AbstractMenuNotificationUtil {
    public MenuNotificationUtil() : base() {
    }

    [Inject]
    public IGameNotificationManager NotificationManager { get; set; }

    [Inject]
    public ILocalizationService Localization { get; set; }

    /// <summary>
    /// Reports whether any notification at all is pending, not just the types checked by the button
    /// methods below.
    /// </summary>
    protected override bool HasNotification() {
      return NotificationManager.HasAnyNotification();
    }

    /// <summary>
    /// With both merch and sponsor collections pending, the combined key wins; with only one
    /// pending, that one's own key is used. The combined case must be tested first, because either
    /// single check would also match it.
    /// </summary>
    public override void UpdateDashboardNotifications(NavigationMenuButton button) {
      bool notificationState = false;
      string notificationMessage = string.Empty;
      // The lock state comes from the button's own LockType, so each button is gated by the
      // feature it leads to.
      if (!TaskManager.HasFeatureLock(button.LockType)) {
        if (NotificationManager.HasNotification (InGameNotification.dashboard_collect_merch) && NotificationManager.HasNotification (InGameNotification.dashboard_collect_sponsor)) {
          notificationState = true;
          notificationMessage = Localization.GetText ("nav_notification_dashboard_merchandsponsor");
        } else if (NotificationManager.HasNotification (InGameNotification.dashboard_collect_sponsor)) {
          notificationState = true;
          notificationMessage = Localization.GetText ("nav_notification_dashboard_sponsor");
        } else if (NotificationManager.HasNotification (InGameNotification.dashboard_collect_merch)) {
          notificationState = true;
          notificationMessage = Localization.GetText ("nav_notification_dashboard_merch");
        }
      }
      // This is called even when nothing matched, so a dot from an earlier update is cleared with
      // false and an empty message.
      UpdateButtonRedDot(button, notificationState, notificationMessage);
    }

    /// <summary>
    /// The competitions button never gets a dot here: it is cleared directly on the button and
    /// again through the common path.
    /// </summary>
    public override void UpdateLeagueNotifications(NavigationMenuButton button) {
      button.UpdateRedDotState (false, String.Empty, false);
      UpdateButtonRedDot (button, false, String.Empty);
    }
    public override void UpdateTeamManagementNotifications(NavigationMenuButton button) {
      bool notificationState = false;
      string notificationMessage = string.Empty;
      // An unsigned sponsor outranks the customization hint, and only one message is shown at a
      // time.
      if (!TaskManager.HasFeatureLock(button.LockType)) {
        // unsigned sponsor
        if (NotificationManager.HasNotification(InGameNotification.management_unsigned_sponsor)) {
          notificationMessage = Localization.GetText("nav_notification_club_sponsor");
          notificationState = true;
        }
        else if (NotificationManager.HasNotification(InGameNotification.management_setup_customization)) {
          notificationMessage = Localization.GetText("nav_notification_club_comehere");
          notificationState = true;
        }
      }
      UpdateButtonRedDot(button, notificationState, notificationMessage);
    }

    public override void UpdateTransferNotifications(NavigationMenuButton button) {
      bool notificationState = false;
      string notificationMessage = string.Empty;

      // Priority runs ending bid, reclaim, finished bid, first win. For example, a pending reclaim
      // together with a finished bid shows only the reclaim text.
      if (!TaskManager.HasFeatureLock(button.LockType)) {
        // bidding ending
        if (NotificationManager.HasNotification (InGameNotification.transfer_bidding_ending)) {
          notificationState = true;
          notificationMessage = Localization.GetText("nav_notification_transfer_ending");
        }
        // bidding reclaim
        else if (NotificationManager.HasNotification (InGameNotification.transfer_bidding_reclaim)) {
          notificationState = true;
          notificationMessage = Localization.GetText ("nav_notification_transfer_reclaim");
        }
        // bidding won/lost
        else if (NotificationManager.HasNotification (InGameNotification.transfer_bidding_finished)) {
          notificationState = true;
          notificationMessage = Localization.GetText ("nav_notification_transfer_ended");
        }
        // won an item
        else if (NotificationManager.HasNotification (InGameNotification.transfer_win_first)) {
          notificationState = true;
          notificationMessage = Localization.GetText ("nav_notification_transfer_comehere");
        }
      }
      UpdateButtonRedDot(button, notificationState, notificationMessage);
    }

    public override void UpdateCardNotifications(NavigationMenuButton button) {
      bool notificationState = false;
      string notificationMessage = string.Empty;

      if (!TaskManager.HasFeatureLock(button.LockType)) {
        // This reads a count rather than a yes/no check, so the text can say how many new cards
        // are waiting.
        int newCardCount = NotificationManager.GetNotificationCountForType (InGameNotification.cards_new);
        if (newCardCount > 0) {
          notificationState = true;
          // The singular and plural keys are handed over together with the count, and the
          // localization service does the choosing.
          LocalizationSingularPlural playerCardPluralizer = new LocalizationSingularPlural ("nav_notification_playertraining_card_single",
            "nav_notification_playertraining_card_multiple");
          notificationMessage = Localization.GetText (playerCardPluralizer, newCardCount);
        } 
      }

      UpdateButtonRedDot(button, notificationState, notificationMessage);
    }

    public override void UpdateDrillsNotification(NavigationMenuButton button) {
      bool notificationState = false;
      string notificationMessage = string.Empty;

      if (!TaskManager.HasFeatureLock(button.LockType)) {
        int drillReadyCount = NotificationManager.GetNotificationCountForType (InGameNotification.drills_ready);
        if (drillReadyCount > 0) {
          // Unlike cards, the drill text takes no count, so one ready drill and three ready drills
          // read the same.
          notificationMessage = Localization.GetText ("nav_notification_teamdrills_drillready");
          notificationState = true;
        }
      }

      UpdateButtonRedDot(button, notificationState, notificationMessage);
    }

    public override void UpdateSquadTacticsNotification(NavigationMenuButton button) {
      bool notificationState = false;
      string notificationMessage = string.Empty;

      if (!TaskManager.HasFeatureLock(button.LockType)) {
        // All three counts are read up front, but only the first non-zero one, in the order red
        // cards, injuries, new players, is shown. With 2 red cards and 1 injury, the text reports
        // the 2 red cards.
        int redcardsCount = NotificationManager.GetNotificationCountForType (InGameNotification.squad_player_red_carded);
        int injuredCount = NotificationManager.GetNotificationCountForType (InGameNotification.squad_player_injured);
        int newPlayerCount = NotificationManager.GetNotificationCountForType (InGameNotification.squad_player_new);
        if (redcardsCount > 0) {
          notificationState = true;
          LocalizationSingularPlural playerRednotificationPluralizer = new LocalizationSingularPlural (
                                                                        "nav_notification_tactics_redcard_single",
                                                                        "nav_notification_tactics_redcard_multiple");
          notificationMessage = Localization.GetText (playerRednotificationPluralizer, redcardsCount);
        } else if (injuredCount > 0) {
          notificationState = true;
          LocalizationSingularPlural playerInjuredNotificationPluralizer = new LocalizationSingularPlural (
                                                                              "nav_notification_tactics_injured_single",
                                                                              "nav_notification_tactics_injured_multiple");
          notificationMessage = Localization.GetText (playerInjuredNotificationPluralizer, injuredCount);
        } else if (newPlayerCount > 0) {
          notificationState = true;
          LocalizationSingularPlural playerNewPlayerNotificationPluralizer = new LocalizationSingularPlural (
                                                                              "nav_notification_tactics_newplayer_single",
                                                                              "nav_notification_tactics_newplayer_multiple");
          notificationMessage = Localization.GetText (playerNewPlayerNotificationPluralizer, newPlayerCount);
        }
      }

      UpdateButtonRedDot(button, notificationState, notificationMessage);
    }

    public override void UpdateMatchesNotification(NavigationMenuButton button) {
      bool notificationState = false;
      string notificationMessage = string.Empty;

      if (!TaskManager.HasFeatureLock(button.LockType)) {
        // Live matches outrank results, results outrank match preparation, and preparation
        // outranks practice scheduling.
        int liveMatchCount = NotificationManager.GetNotificationCountForType (InGameNotification.matches_watch_live);
        int resultCount = NotificationManager.GetNotificationCountForType (InGameNotification.matches_view_result);
        int prepareCount = NotificationManager.GetNotificationCountForType (InGameNotification.matches_prepare);
        int practiceCount = NotificationManager.GetNotificationCountForType (InGameNotification.matches_schedule_practice);
        // live matches
        if (liveMatchCount > 0) {
          notificationState = true;
          notificationMessage = Localization.GetText ("nav_notification_matches_livematch");
        } else if (resultCount > 0) {
          notificationState = true;
          LocalizationSingularPlural playerResultMatchPluralizer = new LocalizationSingularPlural (
                                                                    "nav_notification_matches_result_single",
                                                                    "nav_notification_matches_result_multiple");
          notificationMessage = Localization.GetText (playerResultMatchPluralizer, resultCount);
        } else if (prepareCount > 0) {
          notificationState = true;
          LocalizationSingularPlural playerPrepareMatchPluralizer = new LocalizationSingularPlural (
                                                                     "nav_notification_matches_prepared_single",
                                                                     "nav_notification_matches_prepared_multiple");
          notificationMessage = Localization.GetText (playerPrepareMatchPluralizer, prepareCount);
        } else if (practiceCount > 0) {
          notificationState = true;
          // The practice count is passed as a plain format argument to a single key rather than
          // through a singular/plural pair.
          notificationMessage = Localization.GetText ("nav_notification_matches_practice", practiceCount);
        }
      }

      UpdateButtonRedDot(button, notificationState, notificationMessage);
    }
  }
}
