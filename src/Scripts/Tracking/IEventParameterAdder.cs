/*
 * Returns parameters for an event name; args is optional and defaults to null.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface IEventParameterAdder
    {
        Dictionary<string, object> AddParameters(string name, object[] args = null);
    }
}
