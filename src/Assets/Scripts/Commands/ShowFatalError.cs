/*
 * Opens the fatal error view with a localized backend error message. The command neither retains
 * nor fails, so it ends as soon as the view is requested.
 */
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.View;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands {
	public class ShowFatalError : Command
	{
		[Inject]
		public IViewManager ViewManager { get; set; }

		[Inject]
		public ILocalizationService LocalizationService { get; set; }

		public override void Execute()
		{
			var fatalErrorDisplayMessage = LocalizationService.GetText("fatal_error_backend_message");
			ViewManager.OpenView(ViewType.fatal_error, fatalErrorDisplayMessage);
		}
	}
}
