/*
 * Tracks which navigation views have a pending notification and decides the home button's dot and
 * highlight from that record. Subclasses implement the per-button Update methods and report each
 * result through UpdateButtonRedDot. That call sets the button's dot and also stores the flag
 * under the button's ViewType. UpdateHomeButtonDot later reads those stored flags for the views in
 * the view manager's history, so the per-button updates must run first for the home dot to match.
 * Helpshift notifications also feed the home dot while navigation is not active.
 */
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Mediators
{
    public abstract class AbstractMenuNotificationUtil : IMenuNotificationUtil
    {
        /// <summary>
        /// Filled only by UpdateButtonRedDot, where the last call per ViewType wins; views never
        /// reported have no entry and are skipped in the history scan.
        /// </summary>
        private Dictionary<ViewType, bool> _notificationStates = new Dictionary<ViewType, bool>();

        /// <summary>
        /// Active task types for which the home button may be highlighted, and then only when the
        /// home dot flag is also true.
        /// </summary>
        private readonly List<TaskType> _tasksWithHighlight = new List<TaskType> {
            TaskType.task_buy_player,
            TaskType.task_start_drill,
            TaskType.task_card_training,
            TaskType.task_win_match_1,
            TaskType.task_win_match_2,
            TaskType.task_win_match_3,
            TaskType.task_win_match_4,
            TaskType.task_win_match_5,
            TaskType.task_win_match_6
        };

        #region Inject Properties

        [Inject]
        public ITaskManager TaskManager { get; set; }
        [Inject]
        public IHelpshiftService HelpshiftService { get; set; }
        [Inject]
        public IViewManager ViewManager { get; set; }

        #endregion

        public NavigationMenuButton LastClickedMenuButton { get; set; }
        public bool IsNavigationActive { get; set; }

        public void UpdateHomeButtonDot(NavigationFooter button)
        {
            var anyTaskActive = HasNotification();
            // True when no task is active or navigation is active, so the history scan below runs
            // only when a task is active and navigation is not.
            var activeNavigation = IsNavigationActive && anyTaskActive || !anyTaskActive;
            var shouldHideTaskdot = false;

            if (!activeNavigation)
            {
                var history = ViewManager.GetHistory();
                // Starts true and turns false if any view in the history has a stored true flag;
                // e.g. history [A, B] with A=false and B=true gives false, while a history with no
                // stored flags leaves it true.
                shouldHideTaskdot = true;
                foreach (var viewType in history)
                {
                    if (!_notificationStates.ContainsKey(viewType))
                    {
                        continue;
                    }
                    if (_notificationStates[viewType])
                    {
                        shouldHideTaskdot = false;
                    }
                }
            }

            // Outside active navigation a Helpshift notification forces the flag true, whatever
            // the history scan found.
            if (!IsNavigationActive)
                shouldHideTaskdot |= HelpshiftService.HasNotification();

            button.UpdateHomeRedDotState(shouldHideTaskdot);
            button.UpdateHighlightState(_tasksWithHighlight.Contains(TaskManager.GetActiveTaskType()) && shouldHideTaskdot);
        }

        /// <summary>
        /// Passes false as the button's third argument and records the flag for the home button
        /// scan.
        /// </summary>
        protected void UpdateButtonRedDot(NavigationMenuButton button, bool hasNotification, string message = "")
        {
            button.UpdateRedDotState(hasNotification, message, false);
            _notificationStates[button.ViewType] = hasNotification;
        }

        protected abstract bool HasNotification();
        public abstract void UpdateDashboardNotifications(NavigationMenuButton button);
        public abstract void UpdateLeagueNotifications(NavigationMenuButton button);
        public abstract void UpdateTeamManagementNotifications(NavigationMenuButton button);
        public abstract void UpdateTransferNotifications(NavigationMenuButton button);
        public abstract void UpdateCardNotifications(NavigationMenuButton button);
        public abstract void UpdateDrillsNotification(NavigationMenuButton button);
        public abstract void UpdateMatchesNotification(NavigationMenuButton button);
        public abstract void UpdateSquadTacticsNotification(NavigationMenuButton button);
    }
}
