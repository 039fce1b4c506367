/*
 * Calls NotifyActivation on the injected Facebook service; the command does nothing else.
 */
using Alsanor.RoadToGlory.Service;

namespace Alsanor.RoadToGlory.Commands
{
	public class NotifyFacebookOfActivation : strange.extensions.command.impl.Command
	{
		[Inject]
		public IFacebookService FacebookService { get; set; }

		public override void Execute()
		{
			FacebookService.NotifyActivation ();
		}
	}
}
