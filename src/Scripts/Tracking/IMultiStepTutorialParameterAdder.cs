/*
 * Returns parameters for a tutorial name, an integer step and a MultiStepTutorialAction.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface IMultiStepTutorialParameterAdder
    {
        Dictionary<string, object> AddParameters(string name, int step, MultiStepTutorialAction action);
    }
}
