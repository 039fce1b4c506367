using System.Collections.Generic;
using LitJson;

namespace Alsanor.RoadToGlory.BackendEvents
{
    public interface IBackendEventParser
    {
        IList<IBackendEvent> ParseEvents(JsonData jsonData);
    }
}
