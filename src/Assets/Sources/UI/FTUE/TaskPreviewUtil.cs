/*
 * Turns a view and task pair into task preview requests. Each check in Open that holds dispatches
 * ShowTaskPreviewSignal once, and the signal carries no data about which task matched.
 */
using strange.extensions.signal.impl;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;


namespace Assets.Sources.UI.FTUE
{
    public class TaskPreviewUtil : ITaskPreviewUtil
    {
        [Inject]
        public ShowTaskPreviewSignal ShowTaskPreviewSignal { get; set; }

        public void Open(ViewType viewType, TaskType taskType)
        {
            OpenView(taskType == TaskType.task_win_match_1);

            OpenView(taskType == TaskType.task_start_drill);
            OpenView(taskType == TaskType.task_buy_player);
            OpenView(taskType == TaskType.task_win_match_2);
            OpenView(taskType == TaskType.task_select_tactic);
            OpenView(taskType == TaskType.task_start_drill);
            OpenView(taskType == TaskType.task_buy_player);
            OpenView(taskType == TaskType.task_card_training);
            OpenView(taskType == TaskType.task_win_match_3);
            // Only this check looks at viewType, so the substitution task previews only on the
            // squad and tactics view.
            OpenView(viewType == ViewType.squad_and_tactics &&
                     taskType == TaskType.task_sub_purchased_player
            );
        }

        private void OpenView(bool condition)
        {
            if (!condition)
            {
                return;
            }
            ShowTaskPreviewSignal.Dispatch();
        }
    }
}
