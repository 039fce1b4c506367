/*
 * Opens the intro video view and stays retained until the closed-view signal next fires; the
 * listener ignores which view closed and simply releases.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Tracking;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Ftue;
	using Alsanor.RoadToGlory.View;

	public class ShowIntroVideo : Command
	{
		[Inject]
		public IViewManager ViewManager { get; set; }

		[Inject]
		public ClosedViewSignal ClosedViewSignal { get; set; }


		public override void Execute ()
		{
			Retain ();
			ViewManager.OpenView (ViewType.intro_video);
			ClosedViewSignal.AddListener(x =>  {
				Release();
			});
		}
	}
}
