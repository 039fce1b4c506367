/*
 * Marks initialization as finished by setting IsInitialized on the injected context view to true.
 */
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.Commands
{
	public class InitializationComplete : strange.extensions.command.impl.Command
	{

		[Inject]
		public IContextView ContextView { get; set; }

		public override void Execute()
		{
			ContextView.IsInitialized = true;
		}
	}
}
