/*
 * Shows the team-name-saved modal and, once it is closed, opens the dashboard and completes the
 * active task; the command stays retained until that completion callback releases it.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Tracking;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Ftue;
	using Alsanor.RoadToGlory.View;

	public class ShowFtueOutro : Command
	{
		[Inject]
		public IViewManager ViewManager { get; set; }

		[Inject]
		public ITaskManager TaskManager { get; set; }

		[Inject]
		public CompleteActiveTaskSignal CompleteActiveTaskSignal { get; set; }


		public override void Execute ()
		{
			Retain ();
			ViewManager.OpenView (ViewType.modal_ftue_team_name_saved, null, x => {
				ViewManager.OpenView (ViewType.dashboard); 
				CompleteActiveTaskSignal.Dispatch (delegate() {
					Release ();
				});
			});
		}
	}
}
