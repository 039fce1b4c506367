/*
 * Blocks play once a stored shutdown date has passed. If storage holds a date under
 * GAME_SHUTDOWN_DATE_KEY that is earlier than the current time, the command opens the shutdown
 * view with CanContinue false and then fails.
 */
using System;
using System.Globalization;
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
	public class CheckIfShouldShowGameGotStoppedAndNotPlayableView : strange.extensions.command.impl.Command
	{
		[Inject]
		public View.IViewManager ViewManager { get; set; }

		[Inject]
		public ITimeUtil TimeUtil { get; set; }

		[Inject]
		public IBaconStorage BaconStorage { get; set; }

		public override void Execute ()
		{
			if (!ShouldShow ())
			{
				return;
			}

            ViewManager.OpenView(
                View.ViewType.game_shutdown,
                new ShutdownPayload() {
                    CanContinue = false
                }
            );
            // Fail marks the command as failed, which in a StrangeIoC sequence stops the commands
            // that come after it.
            Fail();
        }

        private bool ShouldShow()
		{
			if (!BaconStorage.Exists (Constants.GAME_SHUTDOWN_DATE_KEY))
			{
				return false;
			}

			// The stored text is parsed with French culture rules, so dates are read day first;
			// text that does not parse makes DateTime.Parse throw.
			var culture = new CultureInfo("fr-FR", true);
			var dateString = BaconStorage.LoadText (Constants.GAME_SHUTDOWN_DATE_KEY);
			var shutdownDate = DateTime.Parse (dateString, culture, DateTimeStyles.AssumeLocal);

            return shutdownDate < this.TimeUtil.CurrentTime;
        }
    }
}
