/*
 * Looks up the feature tutorial for the screen named in the view open payload. If one exists, it
 * opens the tutorial speech view and marks the tutorial seen in the model. When the model returns
 * null for that screen, nothing happens.
 */
using Alsanor.RoadToGlory.View;
using Alsanor.RoadToGlory.Models;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands {
	public class ShowFeatureTutorialCommand : Command {
		[Inject]
		public ViewOpenSignalPayload ViewSignalPayload { get; set; }

		[Inject]
		public IFeatureTutorialsModel FeatureTutorialsModel { get; set; }

		[Inject]
		public IViewManager ViewManager { get; set; }

		public override void Execute() {
			var tutorialVO = FeatureTutorialsModel.GetFeatureTutorialVOForScreen(ViewSignalPayload.ViewType);
			if (tutorialVO != null) {
				ViewManager.OpenView (ViewType.feature_tutorial_speech, tutorialVO);
				FeatureTutorialsModel.SetFeatureTutorialSeen(tutorialVO);
			}
		}
	}
}
