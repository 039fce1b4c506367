/*
 * Routes the FTUE task flow. If every task is done, it dispatches UserFinishedFtueSignal.
 * Otherwise it checks the active task: a task that is resolved but not yet claimed gets completed,
 * and any other task gets its preview shown.
 */
using Alsanor.RoadToGlory.Ftue;

namespace Alsanor.RoadToGlory.Commands
{
	public class CheckIfTasksCompleted : strange.extensions.command.impl.Command
	{
		[Inject]
		public ITaskManager TaskManager { get; set; }

		[Inject]
		public UserFinishedFtueSignal UserFinishedFtueSignal { get; set; }

		[Inject]
		public ShowTaskPreviewSignal ShowTaskPreviewSignal { get; set; }

		[Inject]
		public CompleteActiveTaskSignal CompleteActiveTaskSignal { get; set; }

        public override void Execute()
        {
            if (TaskManager.CompletedAllTasks())
            {
                UserFinishedFtueSignal.Dispatch();
            }
            else
            {
                Task task = TaskManager.GetActiveTask ();

                if (task.Resolved && !task.Claimed)
                {
                    // The callback passed here does nothing, so no extra step runs after the task
                    // is completed.
                    CompleteActiveTaskSignal.Dispatch(() =>
					{
						return;
					});
                }
                else
                {
                    ShowTaskPreviewSignal.Dispatch();
                }
            }
        }
	}
}
