/*
 * Extends IParameterProvider with a void method that takes its target dictionary as an argument.
 */
using System.Collections.Generic;
using Alsanor.Tracking.Parameters;

namespace Alsanor.RoadToGlory.Tracking
{
    public interface  IDefaultParameterProvider : IParameterProvider
    {
        void AddParametersTo(Dictionary<string, object> data);

    }
}
