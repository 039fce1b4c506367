/*
 * Opens the forced update view with no extra data and completes synchronously.
 */
using Alsanor.RoadToGlory.View;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands {
	public class ShowForceUpdatePopup : Command {

		[Inject]
		public IViewManager ViewManager { get; set; }

		public override void Execute() {
			ViewManager.OpenView(ViewType.forced_update);
		}
	}
}
