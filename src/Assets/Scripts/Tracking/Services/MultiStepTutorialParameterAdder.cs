/*
 * Packs a multi-step tutorial event into a new dictionary under the keys ui, ui_det and action,
 * with no lookups.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Tracking
{
	public class MultiStepTutorialParameterAdder : IMultiStepTutorialParameterAdder
	{
		public Dictionary<string, object> AddParameters(string name, int step, MultiStepTutorialAction action)
		{
			Dictionary<string, object> multiStepTutorialData = new Dictionary<string, object>();
			multiStepTutorialData["ui"] = name;
			multiStepTutorialData["ui_det"] = step;
			multiStepTutorialData["action"] = action;

			return multiStepTutorialData;
		}
	}
}
