/*
 * Chooses the first screen to show. If the submit-team-name task is not active, the dashboard
 * opens. Otherwise the team-name popup opens and the active task is marked as shown.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Ftue;
	using Alsanor.RoadToGlory.View;

	public class ShowDashboardOrSubmitTeamName : Command
	{
		[Inject]
		public ITaskManager TaskManager { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		public override void Execute ()
		{
			bool ftueHasNotCompleteYet = TaskManager.IsTaskActive(TaskType.task_submit_team_name);
			if (ftueHasNotCompleteYet == false) {
				ViewManager.OpenView (ViewType.dashboard);
				return;
			}
			ShowSubmitTeamNamePopup ();
			// The task is marked as shown only on the popup path, and only after the popup has
			// been opened.
			TaskManager.MarkActiveTaskAsShown ();
		}

		private void ShowSubmitTeamNamePopup ()
		{
			ViewManager.OpenView (ViewType.submit_team_name);
		}
	}
}
