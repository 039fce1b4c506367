/*
 * A Strange command that, when executed, asks the injected backend service to flush its requests;
 * it keeps no state of its own and finishes synchronously.
 */
namespace Alsanor.RoadToGlory.Commands
{
	using strange.extensions.command.impl;
	using Alsanor.RoadToGlory.Economy;
	using Alsanor.RoadToGlory.Models;
	using Alsanor.RoadToGlory.Net.Http;
	using Alsanor.RoadToGlory.Parser;
	using Alsanor.RoadToGlory.Teams;
	using Alsanor.RoadToGlory.Tracking;

	public class FlushBackendRequests : Command
	{
		[Inject] public IBackendService BackendService { get; set; }

		public override void Execute ()
		{
			BackendService.FlushRequests ();
		}
	}
}
