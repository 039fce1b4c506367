/*
 * Opens the FAQ through the injected Helpshift service and completes straight afterwards.
 */
using Alsanor.RoadToGlory.Service;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands {
	public class ShowHelpshift : Command {
		[Inject]
		public IHelpshiftService HelpshiftService { get; set; }

		public override void Execute() {
			HelpshiftService.ShowFAQ();
		}
	}
}
