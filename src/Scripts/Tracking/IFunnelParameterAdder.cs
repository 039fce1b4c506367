/*
 * Returns parameters for a funnel step name; args is optional and defaults to null.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface IFunnelParameterAdder
    {
        Dictionary<string, object> AddParameters(string stepName, object[] args = null);
    }
}
