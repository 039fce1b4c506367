/*
 * Drives the navigation dots during the first-time flow from the type of the single active task,
 * so each button lights only while its matching task is current. Every update goes through
 * SetButtonNotificationState. That method records the flag in the base class and then sets the dot
 * again, passing its own third argument. The dot text is the active task's localized
 * MenuNotification. HasNotification is true whenever any task is active.
 */
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.Mediators
{
    public class FtueMenuNotificationUtil : AbstractMenuNotificationUtil
    {
        #region Inject Properties
        [Inject]
        public ILocalizationService LocalizationService { get; set; }
        #endregion

        protected override bool HasNotification()
        {
            // Any active task counts, whatever its type.
            return TaskManager.GetActiveTask() != null;
        }

        public override void UpdateDashboardNotifications(NavigationMenuButton button)
        {
            // The dashboard lights only for task_win_match_1, and the matches button covers the
            // other win tasks.
            SetButtonNotificationState(button, IsTaskActive(TaskType.task_win_match_1));
        }

        void SetButtonNotificationState(NavigationMenuButton button, bool hasNotification)
        {
            // Empty text when there is no dot; otherwise the text follows whichever task is
            // active.
            var message = !hasNotification ? string.Empty : GetCurrentTaskRedDotText();

            UpdateButtonRedDot(button, hasNotification, message);
            
            // Repeats the base call so the third argument becomes hasNotification rather than the
            // base's fixed false.
            button.UpdateRedDotState(hasNotification, message, hasNotification);
        }

        public override void UpdateLeagueNotifications(NavigationMenuButton button)
        {
            SetButtonNotificationState(button, false);
        }

        public override void UpdateTeamManagementNotifications(NavigationMenuButton button)
        {
            SetButtonNotificationState(button, false);
        }

        public override void UpdateTransferNotifications(NavigationMenuButton button)
        {
            var hasNotification = IsTaskActive(TaskType.task_buy_player);
            SetButtonNotificationState(button, hasNotification);
        }

        public override void UpdateCardNotifications(NavigationMenuButton button)
        {
            var hasNotification = IsTaskActive(TaskType.task_card_training);
            SetButtonNotificationState(button, hasNotification);
        }

        public override void UpdateDrillsNotification(NavigationMenuButton button)
        {
            var hasNotification = IsTaskActive(TaskType.task_start_drill);
            SetButtonNotificationState(button, hasNotification);
        }

        public override void UpdateSquadTacticsNotification(NavigationMenuButton button)
        {
            // Either of these two task types lights the squad tactics button.
            if (IsTaskActive(TaskType.task_sub_purchased_player))
            {
                SetButtonNotificationState(button, true);

            }
            else if (IsTaskActive(TaskType.task_select_tactic))
            {
                SetButtonNotificationState(button, true);
            }
            else
            {
                SetButtonNotificationState(button, false);
            }
        }

        public override void UpdateMatchesNotification(NavigationMenuButton button)
        {
            // Example: with task_win_match_3 active the result is true, and with task_win_match_1
            // it is false, because that task lights the dashboard instead.
            var hasNotification = IsActiveTaskWinMatchTask() && !IsTaskActive(TaskType.task_win_match_1);
            SetButtonNotificationState(button, hasNotification);
        }

        bool IsActiveTaskWinMatchTask()
        {
            return IsTaskActive(TaskType.task_win_match_1, TaskType.task_win_match_2, TaskType.task_win_match_3, TaskType.task_win_match_4, TaskType.task_win_match_5, TaskType.task_win_match_6);
        }

        /// <summary>
        /// Returns false when no task is active or when no types are passed; otherwise it is true
        /// if any given type equals the active task's type.
        /// </summary>
        bool IsTaskActive(params TaskType[] taskTypes)
        {
            var currentTask = TaskManager.GetActiveTask();
            if (currentTask == null)
            {
                return false;
            }
            return System.Array.Exists(taskTypes, x => x == currentTask.Type);
        }

        string GetCurrentTaskRedDotText()
        {
            var task = TaskManager.GetActiveTask();

            if (task == null)
                return string.Empty;

            // The task's MenuNotification value is used as the localization key.
            return LocalizationService.GetText(task.MenuNotification);
        }
    }
}
