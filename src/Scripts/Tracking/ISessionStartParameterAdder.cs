/*
 * Has the same shape as the session-end adder: one void method that takes a dictionary.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface ISessionStartParameterAdder
    {
        void AddParameters(Dictionary<string, object> data);
    }
}
