/*
 * Contract for refreshing notification indicators on navigation menu buttons, with one update
 * method per menu area, plus the last clicked button and whether navigation is active.
 */
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.Mediators {
    public interface IMenuNotificationUtil
    {
        NavigationMenuButton LastClickedMenuButton { get; set; }

        bool IsNavigationActive { get; set; }

        void UpdateDashboardNotifications(NavigationMenuButton button);

        void UpdateLeagueNotifications(NavigationMenuButton button);

        void UpdateTeamManagementNotifications(NavigationMenuButton button);

        void UpdateTransferNotifications(NavigationMenuButton button);

        void UpdateCardNotifications(NavigationMenuButton button);

        void UpdateDrillsNotification(NavigationMenuButton button);

        void UpdateMatchesNotification(NavigationMenuButton button);

        void UpdateSquadTacticsNotification(NavigationMenuButton button);

        /// <summary>
        /// Unlike the other update methods, this one takes a NavigationFooter rather than a
        /// NavigationMenuButton.
        /// </summary>
        void UpdateHomeButtonDot(NavigationFooter button);
    }
}
