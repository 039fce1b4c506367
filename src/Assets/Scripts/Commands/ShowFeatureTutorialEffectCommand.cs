/*
 * Asks the effect factory to add feature tutorial effects to the current view. Which effects
 * appear, if any, is left entirely to the factory.
 */
using Alsanor.RoadToGlory.Service;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.View;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands {
	public class ShowFeatureTutorialEffectCommand : Command {

		[Inject]
		public IFeatureTutorialEffectFactory FeatureTutorialEffectFactory { get; set; }

		public override void Execute() {
			FeatureTutorialEffectFactory.AddEffectsToCurrentView ();
		}
	}
}
