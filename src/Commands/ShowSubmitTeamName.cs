/*
 * Opens the submit-team-name view and finishes immediately, without marking any task or waiting
 * for the view to close.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Tracking;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Ftue;
	using Alsanor.RoadToGlory.View;

	public class ShowSubmitTeamName : Command
	{
		[Inject]
		public IViewManager ViewManager { get; set; }

		public override void Execute ()
		{
			ViewManager.OpenView (ViewType.submit_team_name);
		}
	}
}
