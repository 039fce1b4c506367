/*
 * Opens the shutdown view with CanContinue true whenever SHOW_GAME_SHUTDOWN is set. Retain keeps
 * the command alive while the view is open. The callback passed to OpenView calls Release, so a
 * sequence waits until OpenView invokes that callback.
 */
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands
{
	public class CheckIfShouldShowGameGotStoppedButStillPlayableView : strange.extensions.command.impl.Command
	{
		[Inject]
		public IBaconStorage BaconStorage { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		public override void Execute ()
		{
			if (!ShouldShow())
			{
				return;
			}

			Retain ();

            ViewManager.OpenView(
                ViewType.game_shutdown,
                new ShutdownPayload() {
                    CanContinue = true
                },
              (object x) =>
              {
                  Release();
              }
            );
        }

		private bool ShouldShow()
		{
			return Constants.SHOW_GAME_SHUTDOWN;
		}
	}
}
