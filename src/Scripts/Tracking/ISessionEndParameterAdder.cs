/*
 * Declares one void method that receives the target parameter dictionary.
 */
using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface ISessionEndParameterAdder
    {
        void AddParameters(Dictionary<string, object> data);
    }
}
