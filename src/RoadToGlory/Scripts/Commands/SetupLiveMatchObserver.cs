/*
 * Gets the observer from the live match facade and asks it to update the active live match if one
 * is available.
 */
using Alsanor.RoadToGlory.LiveMatch;

namespace Alsanor.RoadToGlory.Commands
{
	public class SetupLiveMatchObserver : strange.extensions.command.impl.Command
	{
		[Inject]
		public ILiveMatchObserverFacade LiveMatchObserver { get; set; }

		public override void Execute ()
		{
			LiveMatchObserver.Get ().UpdateActiveLiveMatchIfAvailable();
        }
    }
}
