/*
 * Opens the app rating enjoy view with no extra data and completes straight away.
 */
using strange.extensions.command.impl;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Commands {
	public class ShowAppRating : Command {
		[Inject]
		public IViewManager ViewManager {
			get;
			set;
		}

		public override void Execute() {
			ViewManager.OpenView(ViewType.app_rating_enjoy);
		}
	}
}
